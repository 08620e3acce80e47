/*
 * Wraps a list of owners for the list response. PrimaryOwners holds JsonPrimaryOwner entries, each
 * written under its own contract, and hasNext is a flag sent alongside. Parsing and writing use
 * DataContractJsonSerializer like the other contracts.
 */
using lorrevia.com.BCL.BusinessLogic;
using lorrevia.com.BCL.DB;
using lorrevia.com.BCL.DB.ItemRelatedLogic;
using lorrevia.com.Bridge.Common;
using lorrevia.com.Bridge.Json;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;
using System.Text;
using lorrevia.com.BCL.DB.LogicBase;

namespace lorrevia.com.UCS.Json
{
	/// <summary>
	/// オーナー情報リスト取得REST API
	/// <para>Get 認証不要</para>
	/// <para>データ本体はTBLUniversalOwner, TBLDepartment</para>
	/// <para>リクエストクラスはJsonPrimaryOwners_Get</para>
	/// <para>レスポンスクラスはJsonPrimaryOwners</para>
	/// </summary>
	[DataContract]
	public class JsonPrimaryOwners : JsonBase
	{
		/// <summary>
		/// JSON文字列からオブジェクトを生成する。
		/// </summary>
		public static JsonPrimaryOwners GetObject(string inJsonString)
		{
			DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(JsonPrimaryOwners));
			MemoryStream stream = new MemoryStream(Encoding.Unicode.GetBytes(inJsonString));
			return (JsonPrimaryOwners)serializer.ReadObject(stream);
		}

		/// <summary>
		/// このクラスのJSON文字列を返す。
		/// </summary>
		public static string GetJsonString(JsonPrimaryOwners inJsonPrimaryOwners)
		{
			DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(JsonPrimaryOwners));
			MemoryStream stream = new MemoryStream();
			serializer.WriteObject(stream, inJsonPrimaryOwners);
			// WriteObject leaves the position at the end, so the stream is rewound before being
			// read back as text.
			stream.Position = 0;
			return new StreamReader(stream).ReadToEnd();
		}

		public JsonPrimaryOwners()
        {
		}

		/// <summary>
		/// このクラスのJSON文字列を返す。
		/// </summary>
		public override string GetJsonString()
		{
			return JsonPrimaryOwners.GetJsonString(this);
		}
		
        #region JsonプロパティDataMember対象
		/// <summary>
		/// This is a plain DataMember: a null array is written as JSON null, and the key may be
		/// absent on read. Each entry's own rules still apply, so an entry with a null OwnerID
		/// makes the whole write throw.
		/// </summary>
		[DataMember()]
		public JsonPrimaryOwner[] PrimaryOwners { get; set; }

		/// <summary>
		/// The JSON key is the property name exactly as written, hasNext.
		/// </summary>
		[DataMember()]
		public bool hasNext{ get; set; }
		#endregion JsonプロパティDataMember対象
	}
}
