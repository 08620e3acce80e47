/*
 * Wraps one page of console messages as JSON: an array of JsonMessage items plus the hasNext flag.
 * Static GetObject parses it and GetJsonString writes it, both through DataContractJsonSerializer.
 * Because JsonMessage is itself a data contract, each array element is written with its own
 * DataMember fields, nested inside the Messages array.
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
    /// The JSON keys are the property names as written, so the flag appears as lowercase hasNext
    /// and the list as Messages. A null Messages array is written as null rather than as an empty
    /// array.
    /// </summary>
    [DataContract]
    public class JsonMessages : JsonBase
    {
        /// <summary>
        /// JSON文字列よりオブジェクトを取得する
        /// </summary>
        public static JsonMessages GetObject(string inJsonString)
        {
            // シリアライザーの生成
            var tSerializer = new DataContractJsonSerializer(typeof(JsonMessages));

            // メモリストリームへ文字列を復元
            var tMemoryStream = new MemoryStream(Encoding.Unicode.GetBytes(inJsonString));

            // キャスト
            return (JsonMessages)tSerializer.ReadObject(tMemoryStream);
        }

        /// <summary>
        /// オブジェクトをJSON文字列に変換する（staticバージョン）
        /// </summary>
        public static string GetJsonString(JsonMessages inJsonMessages)
        {
            // シリアライザーの生成
            var tSerializer = new DataContractJsonSerializer(typeof(JsonMessages));

            // メモリストリームへJSON文字列を生成
            var tMemoryStream = new MemoryStream();
            // Writing leaves the stream at its end, so the position must return to zero before the
            // UTF-8 text is read back.
            tSerializer.WriteObject(tMemoryStream, inJsonMessages);

            // ストリームのポジションを最初に戻す
            tMemoryStream.Position = 0;

            // 文字列を格納する
            return new StreamReader(tMemoryStream).ReadToEnd();
        }

        public JsonMessages()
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
        /// メッセージ一覧
        /// </summary>
        [DataMember]
        public JsonMessage[] Messages { get; set; }

        /// <summary>
        /// 次ページの有無
        /// </summary>
        [DataMember]
        public bool hasNext { get; set; }
    }
}
