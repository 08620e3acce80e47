/*
 * Data holders for rows of the owner database: a console message of C01T, the notifications sent
 * for a message, and a node's price settings for a service period. The one method, GetDataReader,
 * is the shared way the row readers in TBLNode run caller-supplied SQL on the owner's connection.
 */
using System.Data.SqlClient;
using lorrevia.com.Bridge.Common;

namespace lorrevia.com.UCS.Central
{
    /// <summary>
    /// A console message row of C01T.
    /// </summary>
    public class TBLConsoleInfo
    {
        public string ConsoleID { get; set; }
        public string NodeID { get; set; }
        public string NodeInstanceID { get; set; }
        public UTCDateTime MessageCreateTime { get; set; }
        public int MessageCreateSequence { get; set; }
        public ConsoleMessageTypeCode ConsoleMessageType { get; set; }
        public OccurrenceReasonCode OccurrenceReason { get; set; }
        /// <summary>
        /// Unlike the other codes here, these numbers do not run 0, 1, 2 in order: Confirm is 0 and
        /// the others start at 1000.
        /// </summary>
        public ConsoleStatusTypeCode ConsoleStatusType { get; set; }
        public ConsoleInfoTypeCode ConsoleInfoType { get; set; }
        public UTCDateTime OccurredTime { get; set; }
        public string MessageCD { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }

        /// <summary>
        /// A reader over the rows of the given SQL on the owner's database.
        /// </summary>
        public static SqlDataReader GetDataReader(UCSDBConnectOwner inUCSDBConnectOwner, string inSQL)
        {
            // The command uses the owner's connection as it is, so that connection must already be
            // open; the caller owns the returned reader and disposes it, as GetTBLNodes does with
            // using.
            SqlCommand tSqlCommand = new SqlCommand(inSQL, inUCSDBConnectOwner.Connection);
            return tSqlCommand.ExecuteReader();
        }
    }

    /// <summary>
    /// The notifications sent for one console message.
    /// </summary>
    public class TBLConsoleNotification
    {
        public string ConsoleNotificaionID { get; set; }
        public string NotificationRouteID { get; set; }
        public string NotificationRouteCD { get; set; }
        public bool MailNotification { get; set; }
        public string MailNotificationID { get; set; }
        public string MailNotificationCD { get; set; }
        public PhoneNotificationTypeCode PhoneNotificationType { get; set; }
        public string PhoneNotificationID { get; set; }
        public string PhoneNotificationCD { get; set; }
        public string PhoneIncidentID { get; set; }
    }

    /// <summary>
    /// A node's price settings for one service period.
    /// </summary>
    public class TBLNodePriceJunction
    {
        public UTCDateTime ServiceStartTime { get; set; }
        /// <summary>
        /// MaxDateTime: no end.
        /// </summary>
        public UTCDateTime ServiceEndTime { get; set; }
        /// <summary>
        /// INISystemValues.Check_Node_Allows_StatisticsLimitDays and
        /// Check_Node_Allows_EndpointWatchNumber test values of these two kinds against lists from
        /// the settings.
        /// </summary>
        public int StatisticsLimitDays { get; set; }
        public int EndpointWatchMaxNumber { get; set; }
        public bool AllowAPIWatch { get; set; }
        public bool AllowAgentResource { get; set; }
        public bool AllowAgentProcess { get; set; }
        public bool AllowAgentLog { get; set; }
        /// <summary>
        /// These are the same names as TBLNode's limits. There, UseTCPPort takes
        /// TCPPortWatchMaxNumber under separate endpoint control, else EndpointWatchMaxNumber.
        /// </summary>
        public int PingWatchMaxNumber { get; set; }
        public int HttpWatchMaxNumber { get; set; }
        public int TCPPortWatchMaxNumber { get; set; }
        public bool AllowPhoneCall { get; set; }
    }
}
