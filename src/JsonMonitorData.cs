/*
 * Carries a list of monitoring entries as a JSON array of strings, converted with
 * DataContractJsonSerializer. GetObject parses text into the object, and either GetJsonString form
 * writes it back. The strings are kept as opaque text; nothing here splits or validates them.
 */
using System.IO;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using lorrevia.com.Bridge.Common;
using lorrevia.com.Bridge.Json;

namespace lorrevia.com.UCS.Json
{
    /// <summary>
    /// MonitorData is the only DataMember, so the JSON is a single-key object whose value is the
    /// string array, or null when the array was never set.
    /// </summary>
    [DataContract]
    public class JsonMonitorData : JsonBase
    {
        /// <summary>
        /// JSON文字列よりオブジェクトを取得する
        /// </summary>
        public static JsonMonitorData GetObject(string inJsonString)
        {
            // シリアライザーの生成
            var tSerializer = new DataContractJsonSerializer(typeof(JsonMonitorData));

            // メモリストリームへ文字列を復元
            var tMemoryStream = new MemoryStream(Encoding.Unicode.GetBytes(inJsonString));

            // キャスト
            return (JsonMonitorData)tSerializer.ReadObject(tMemoryStream);
        }

        /// <summary>
        /// オブジェクトをJSON文字列に変換する（staticバージョン）
        /// </summary>
        public static string GetJsonString(JsonMonitorData inJsonMonitorData)
        {
            // シリアライザーの生成
            var tSerializer = new DataContractJsonSerializer(typeof(JsonMonitorData));

            // メモリストリームへJSON文字列を生成
            var tMemoryStream = new MemoryStream();
            // Serialization produces UTF-8 bytes, while GetObject takes its input as a .NET string
            // and re-encodes it as UTF-16. The two methods therefore meet only at the string
            // level, never at the byte level.
            tSerializer.WriteObject(tMemoryStream, inJsonMonitorData);

            // ストリームのポジションを最初に戻す
            tMemoryStream.Position = 0;

            // 文字列を格納する
            return new StreamReader(tMemoryStream).ReadToEnd();
        }

        public JsonMonitorData()
        {
        }

        /// <summary>
        /// オブジェクトをJSON文字列に変換する
        /// </summary>
        public override string GetJsonString()
        {
            return GetJsonString(this);
        }

        //--------------------------------------------------------------------
        // プロパティ
        //--------------------------------------------------------------------

        /// <summary>
        /// 監視情報一覧
        /// </summary>
        [DataMember]
        public string[] MonitorData { get; set; }
    }
}
