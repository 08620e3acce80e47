/*
 * Builds the JSON form of one monitoring console message. The constructor that takes
 * TBLConsoleInfo copies its fields and translates its enum codes into the JSON-side codes;
 * GetJsonString then serializes the result with DataContractJsonSerializer, and static GetObject
 * parses JSON back into an instance. Times travel as Int64 properties. The UTCDateTime properties
 * marked IgnoreDataMember only convert to and from those numbers through GetUTCDateTime and
 * GetTimeNumber. The notification fields are not read from TBLConsoleInfo; the constructor fills
 * them with fixed defaults.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using lorrevia.com.Bridge.Common;
using lorrevia.com.Bridge.Json;
using lorrevia.com.UCS.Central;

namespace lorrevia.com.UCS.Json
{
    /// <summary>
    /// Only members marked DataMember appear in the JSON, each under its property name. The two
    /// _UTCDateTime properties are excluded, so a round trip through JSON keeps the times only as
    /// numbers.
    /// </summary>
    [DataContract]
    public class JsonMessage : JsonBase
    {
        /// <summary>
        /// JSON文字列よりオブジェクトを取得する
        /// </summary>
        public static JsonMessage GetObject(string inJsonString)
        {
            // シリアライザーの生成
            var tSerializer = new DataContractJsonSerializer(typeof(JsonMessage));

            // メモリストリームへ文字列を復元
            var tMemoryStream = new MemoryStream(Encoding.Unicode.GetBytes(inJsonString));

            // キャスト
            return (JsonMessage)tSerializer.ReadObject(tMemoryStream);
        }

        /// <summary>
        /// オブジェクトをJSON文字列に変換する（staticバージョン）
        /// </summary>
        public static string GetJsonString(JsonMessage inJsonMessage)
        {
            // シリアライザーの生成
            var tSerializer = new DataContractJsonSerializer(typeof(JsonMessage));

            // メモリストリームへJSON文字列を生成
            var tMemoryStream = new MemoryStream();
            // The serializer writes UTF-8, which the default StreamReader below decodes. Writing
            // leaves the stream at its end, so the position has to go back to zero before reading.
            tSerializer.WriteObject(tMemoryStream, inJsonMessage);

            // ストリームのポジションを最初に戻す
            tMemoryStream.Position = 0;

            // 文字列を格納する
            return new StreamReader(tMemoryStream).ReadToEnd();
        }

        /// <summary>
        /// The parameterless constructor sets nothing, so a default instance has null strings, zero
        /// times and zero enum values. DataContractJsonSerializer does not run constructors when
        /// parsing, so objects from GetObject hold only what the JSON supplied and none of the
        /// defaults set by the other constructor.
        /// </summary>
        public JsonMessage()
        {
        }

        /// <summary>
        /// コンソール情報によるコンストラクタ
        /// </summary>
        public JsonMessage(TBLConsoleInfo inTBLConsoleInfo)
        {
            // 作成時刻
            this.CreateTime_UTCDateTime = inTBLConsoleInfo.MessageCreateTime;

            // シーケンス
            this.CreateSequence = inTBLConsoleInfo.MessageCreateSequence;

            // メッセージ識別ID
            this.MessageID = inTBLConsoleInfo.ConsoleID;

            // 監視対象Node識別ID
            this.NodeID = inTBLConsoleInfo.NodeID;

            // 監視対象Node,App識別ID
            this.InstanceID = inTBLConsoleInfo.NodeInstanceID;

            // メッセージ種別
            switch (inTBLConsoleInfo.ConsoleMessageType)
            {
            // Only Error and Information are mapped explicitly. Any other ConsoleMessageTypeCode,
            // including a value outside the enum, falls to the default and becomes Warning, so
            // this switch never throws.
            case ConsoleMessageTypeCode.Error:
                this.MessageType = MessageTypeCode.Error;
                break;
            case ConsoleMessageTypeCode.Information:
                this.MessageType = MessageTypeCode.Information;
                break;
            default:
                this.MessageType = MessageTypeCode.Warning;
                break;
            }

            // 発生理由
            switch (inTBLConsoleInfo.OccurrenceReason)
            {
            // Five reasons are translated one-to-one by name. Every other value becomes
            // SystemMessage rather than failing, unlike the status and monitor switches below.
            case Central.OccurrenceReasonCode.ErrorOccurred:
                this.OccurrenceReason = OccurrenceReasonCode.ErrorOccurred;
                break;
            case Central.OccurrenceReasonCode.ErrorRecovery:
                this.OccurrenceReason = OccurrenceReasonCode.ErrorRecovery;
                break;
            case Central.OccurrenceReasonCode.WarningOccurred:
                this.OccurrenceReason = OccurrenceReasonCode.WarningOccurred;
                break;
            case Central.OccurrenceReasonCode.WarningRecovery:
                this.OccurrenceReason = OccurrenceReasonCode.WarningRecovery;
                break;
            case Central.OccurrenceReasonCode.MessageAccept:
                this.OccurrenceReason = OccurrenceReasonCode.MessageAccept;
                break;
            default:
                // SystemMessage is the catch-all here, so a reason without its own case is sent as
                // a system message.
                this.OccurrenceReason = OccurrenceReasonCode.SystemMessage;
                break;
            }

            // メッセージ状態
            switch (inTBLConsoleInfo.ConsoleStatusType)
            {
            // Two statuses map to codes with different names: Confirm gives ConfirmError and
            // Unconfirm gives UnconfirmError. The two Excepted values keep their names.
            case ConsoleStatusTypeCode.Confirm:
                this.MessageStatus = MessageStatusCode.ConfirmError;
                break;
            case ConsoleStatusTypeCode.Unconfirm:
                this.MessageStatus = MessageStatusCode.UnconfirmError;
                break;
            case ConsoleStatusTypeCode.Excepted:
                this.MessageStatus = MessageStatusCode.ExceptedMessage;
                break;
            case ConsoleStatusTypeCode.ExceptedConfirm:
                this.MessageStatus = MessageStatusCode.ExceptedConfirm;
                break;
            // An unlisted status aborts the constructor with a UserException that names the value.
            // No JsonMessage is produced, even though the fields above were already assigned.
            default:
                throw new UserException("Unknown ConsoleStatusType : " + inTBLConsoleInfo.ConsoleStatusType.ToString());
            }

            // 監視種別
            switch (inTBLConsoleInfo.ConsoleInfoType)
            {
            // Each of the nineteen Analytics_ codes has its own monitor type, mostly by renaming;
            // for example, Analytics_CPU becomes CPUBusy and Analytics_AnalyticsMessage becomes
            // Message. A ConsoleInfoTypeCode value without a case here makes construction throw.
            case ConsoleInfoTypeCode.Analytics_CPU:
                this.MonitorType = MonitorTypeCode.CPUBusy;
                break;
            case ConsoleInfoTypeCode.Analytics_DiskIO:
                this.MonitorType = MonitorTypeCode.DiskBusy;
                break;
            case ConsoleInfoTypeCode.Analytics_DiskUsage:
                this.MonitorType = MonitorTypeCode.DiskSpace;
                break;
            case ConsoleInfoTypeCode.Analytics_Memory:
                this.MonitorType = MonitorTypeCode.PhysicalMemory;
                break;
            case ConsoleInfoTypeCode.Analytics_MemoryPage:
                this.MonitorType = MonitorTypeCode.VirtualMemory;
                break;
            case ConsoleInfoTypeCode.Analytics_Service:
                this.MonitorType = MonitorTypeCode.Service;
                break;
            case ConsoleInfoTypeCode.Analytics_Process:
                this.MonitorType = MonitorTypeCode.Process;
                break;
            case ConsoleInfoTypeCode.Analytics_EP_Ping:
                this.MonitorType = MonitorTypeCode.EndPoint_Ping;
                break;
            case ConsoleInfoTypeCode.Analytics_EP_HTTP:
                this.MonitorType = MonitorTypeCode.EndPoint_HTTP;
                break;
            case ConsoleInfoTypeCode.Analytics_EP_TCPPort:
                this.MonitorType = MonitorTypeCode.EndPoint_TCPPort;
                break;
            case ConsoleInfoTypeCode.Analytics_API_AmazonEC2:
                this.MonitorType = MonitorTypeCode.API_AmazonEC2;
                break;
            case ConsoleInfoTypeCode.Analytics_API_AzureAPIforIaaS:
                this.MonitorType = MonitorTypeCode.API_AzureIaaS;
                break;
            case ConsoleInfoTypeCode.Analytics_API_AzureAPIforPaaS:
                this.MonitorType = MonitorTypeCode.API_AzurePaaS;
                break;
            case ConsoleInfoTypeCode.Analytics_DBSpace:
                this.MonitorType = MonitorTypeCode.DBSpace;
                break;
            case ConsoleInfoTypeCode.Analytics_DBQuery:
                this.MonitorType = MonitorTypeCode.DBQuery;
                break;
            case ConsoleInfoTypeCode.Analytics_EventLog:
                this.MonitorType = MonitorTypeCode.EventLog;
                break;
            case ConsoleInfoTypeCode.Analytics_TextLog:
                this.MonitorType = MonitorTypeCode.TextLog;
                break;
            case ConsoleInfoTypeCode.Analytics_AnalyticsMessage:
                this.MonitorType = MonitorTypeCode.Message;
                break;
            case ConsoleInfoTypeCode.Analytics_Custom:
                this.MonitorType = MonitorTypeCode.Custom;
                break;
            // Unlike MessageType and OccurrenceReason, there is no fallback here. An unmapped
            // ConsoleInfoType throws UserException, with the value's ToString in the message text.
            default:
                throw new UserException("Unknown MonitorType : " + inTBLConsoleInfo.ConsoleInfoType.ToString());
            }
            
            // 検知時刻
            this.OccurredTime_UTCDateTime = inTBLConsoleInfo.OccurredTime;

            // メッセージコード
            this.MessageCD = inTBLConsoleInfo.MessageCD;

            // タイトル
            this.Subject = inTBLConsoleInfo.Subject;

            // メッセージ
            this.Body = inTBLConsoleInfo.Body;

            // None of the routing, mail or phone notification fields come from TBLConsoleInfo.
            // They start as false, empty strings and PhoneNotificationTypeCode.None, so the JSON
            // carries empty strings instead of the nulls the serializer would otherwise write.
            this.NotificationRoute = false;
            this.NotificationRouteID = string.Empty;
            this.NotificationRouteCD = string.Empty;
            this.MailNotification = false;
            this.MailNotificationID = string.Empty;
            this.MailNotificationCD = string.Empty;
            this.PhoneNotificationType = PhoneNotificationTypeCode.None;
            this.PhoneNotificationID = string.Empty;
            this.PhoneNotificationCD = string.Empty;
            this.PhoneIncidentID = string.Empty;
        }

        /// <summary>
        /// オブジェクトをJSON文字列に変換する
        /// </summary>
        public override string GetJsonString()
        {
            // Delegates to the static overload, so the instance and static forms produce identical
            // text.
            return GetJsonString(this);
        }

        //--------------------------------------------------------------------
        // プロパティ
        //--------------------------------------------------------------------

        /// <summary>
        /// 作成時刻
        /// </summary>
        [DataMember]
        public Int64 CreateTime { get; set; }

        /// <summary>
        /// 作成時刻
        /// </summary>
        [IgnoreDataMember]
        public UTCDateTime CreateTime_UTCDateTime
        {
            // Converts on every read through GetUTCDateTime. The number in CreateTime is the only
            // stored state, so the time changes only through this setter or by assigning
            // CreateTime directly.
            get { return GetUTCDateTime(this.CreateTime); }
            // Stores GetTimeNumber's Int64 form in CreateTime, which is the member that is
            // actually serialized.
            set { this.CreateTime = GetTimeNumber(value); }
        }

        /// <summary>
        /// シーケンス
        /// </summary>
        [DataMember]
        public int CreateSequence { get; set; }

        /// <summary>
        /// メッセージ識別ID
        /// </summary>
        [DataMember]
        public string MessageID { get; set; }

        /// <summary>
        /// 監視対象Node識別ID
        /// </summary>
        [DataMember]
        public string NodeID { get; set; }

        /// <summary>
        /// 監視対象App識別ID
        /// </summary>
        [DataMember]
        public string InstanceID { get; set; }

        /// <summary>
        /// メッセージ種別
        /// </summary>
        [DataMember]
        public MessageTypeCode MessageType { get; set; }

        /// <summary>
        /// 発生理由
        /// </summary>
        [DataMember]
        public OccurrenceReasonCode OccurrenceReason { get; set; }

        /// <summary>
        /// メッセージ状態
        /// </summary>
        [DataMember]
        public MessageStatusCode MessageStatus { get; set; }

        /// <summary>
        /// 監視種別
        /// </summary>
        [DataMember]
        public MonitorTypeCode MonitorType { get; set; }

        /// <summary>
        /// 検知時刻
        /// </summary>
        [DataMember]
        public Int64 OccurredTime { get; set; }

        /// <summary>
        /// 検知時刻
        /// </summary>
        [IgnoreDataMember]
        public UTCDateTime OccurredTime_UTCDateTime
        {
            // Works the same way as CreateTime_UTCDateTime: OccurredTime holds the serialized
            // number and this property only converts it. A parsed message therefore exposes its
            // detection time here only by decoding that JSON number through GetUTCDateTime.
            get { return GetUTCDateTime(this.OccurredTime); }
            set { this.OccurredTime = GetTimeNumber(value); }
        }

        /// <summary>
        /// メッセージコード
        /// </summary>
        [DataMember]
        public string MessageCD { get; set; }

        /// <summary>
        /// タイトル
        /// </summary>
        [DataMember]
        public string Subject { get; set; }

        /// <summary>
        /// メッセージ
        /// </summary>
        [DataMember]
        public string Body { get; set; }

        /// <summary>
        /// 閾値トラブルシュート表示
        /// </summary>
        [DataMember]
        public bool NotificationRoute { get; set; }

        /// <summary>
        /// 閾値トラブルシュート識別ID
        /// </summary>
        [DataMember]
        public string NotificationRouteID { get; set; }

        /// <summary>
        /// 閾値トラブルシュート名称
        /// </summary>
        [DataMember]
        public string NotificationRouteCD { get; set; }

        /// <summary>
        /// メール通知実行
        /// </summary>
        [DataMember]
        public bool MailNotification { get; set; }

        /// <summary>
        /// メール通知識別ID
        /// </summary>
        [DataMember]
        public string MailNotificationID { get; set; }

        /// <summary>
        /// メール通知名称
        /// </summary>
        [DataMember]
        public string MailNotificationCD { get; set; }

        /// <summary>
        /// 電話通知種別
        /// </summary>
        [DataMember]
        public PhoneNotificationTypeCode PhoneNotificationType { get; set; }

        /// <summary>
        /// 電話通知識別ID
        /// </summary>
        [DataMember]
        public string PhoneNotificationID { get; set; }

        /// <summary>
        /// 電話通知名称
        /// </summary>
        [DataMember]
        public string PhoneNotificationCD { get; set; }

        /// <summary>
        /// 電話通知後インシデントID
        /// </summary>
        [DataMember]
        public string PhoneIncidentID { get; set; }
    }
}
