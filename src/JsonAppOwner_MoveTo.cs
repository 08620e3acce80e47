/*
 * Reads and writes a one-field JSON payload holding NewPrimaryOwnerID through
 * DataContractJsonSerializer. Static GetObject parses the payload, and the static or instance
 * GetJsonString writes it out. Parsing also passes the field through
 * JsonCommon.CheckNewPrimaryOwnerID, so a parsed object holds that method's result rather than the
 * raw JSON value. Serializing applies no such step.
 */
using System.IO;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using lorrevia.com.Bridge.Common;
using lorrevia.com.Bridge.Json;

namespace lorrevia.com.UCS.Json
{
    [DataContract]
    public class JsonAppOwner_MoveTo : JsonBase
    {
        /// <summary>
        /// JSON文字列よりオブジェクトを取得する
        /// </summary>
        public static JsonAppOwner_MoveTo GetObject(string inJsonString)
        {
            // シリアライザーの生成
            var tSerializer = new DataContractJsonSerializer(typeof(JsonAppOwner_MoveTo));

            // メモリストリームへ文字列を復元
            var tMemoryStream = new MemoryStream(Encoding.Unicode.GetBytes(inJsonString));

            // キャスト
            var tJsonAppOwner = (JsonAppOwner_MoveTo)tSerializer.ReadObject(tMemoryStream);

            // チェック
            tJsonAppOwner.NewPrimaryOwnerID = JsonCommon.CheckNewPrimaryOwnerID(tJsonAppOwner.NewPrimaryOwnerID);

            // The returned object already carries the checked NewPrimaryOwnerID. A null input
            // string fails in Encoding.GetBytes before any parsing starts.
            return tJsonAppOwner;
        }

        /// <summary>
        /// オブジェクトをJSON文字列に変換する（staticバージョン）
        /// </summary>
        public static string GetJsonString(JsonAppOwner_MoveTo inJsonAppOwner_MoveTo)
        {
            // シリアライザーの生成
            var tSerializer = new DataContractJsonSerializer(typeof(JsonAppOwner_MoveTo));

            // メモリストリームへJSON文字列を生成
            var tMemoryStream = new MemoryStream();
            // WriteObject writes UTF-8, which matches the default encoding of the StreamReader
            // used below. The write leaves the position at the end of the stream, so without the
            // reset ReadToEnd would return an empty string.
            tSerializer.WriteObject(tMemoryStream, inJsonAppOwner_MoveTo);

            // ストリームのポジションを最初に戻す
            tMemoryStream.Position = 0;

            // 文字列を格納する
            return new StreamReader(tMemoryStream).ReadToEnd();
        }

        public JsonAppOwner_MoveTo()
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
        /// 変更後ユーザID
        /// </summary>
        [DataMember]
        public string NewPrimaryOwnerID { get; set; }
    }
}
