/*
 * Combines the identifying fields of one owner and one user into a profile JSON object. The
 * constructor copies the ID, code and name from a TBLUniversalOwner row and a TBLUser row, plus
 * the user's mail address. The static GetObject and GetJsonString parse and write the object with
 * DataContractJsonSerializer.
 */
using lorrevia.com.BCL.DB;
using lorrevia.com.Bridge.Json;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
namespace lorrevia.com.UCS.Json
{
	/// <summary>
	/// プロフィール取得
	/// </summary>
	[DataContract]
	public class JsonProfile : JsonBase
	{
		/// <summary>
		/// JSON文字列からオブジェクトを生成する。
		/// </summary>
		public static JsonProfile GetObject(string inJsonString)
		{
			DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(JsonProfile));
			MemoryStream stream = new MemoryStream(Encoding.Unicode.GetBytes(inJsonString));
			return (JsonProfile)serializer.ReadObject(stream);
		}
		/// <summary>
		/// このクラスのJSON文字列を返す。
		/// </summary>
		public static string GetJsonString(JsonProfile inJsonProfile)
		{
			DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(JsonProfile));
			MemoryStream stream = new MemoryStream();
			serializer.WriteObject(stream, inJsonProfile);
			// The stream is rewound after WriteObject; otherwise ReadToEnd would start at the end
			// and return an empty string.
			stream.Position = 0;
			return new StreamReader(stream).ReadToEnd();
		}

		public JsonProfile()
        {
		}

		public JsonProfile(TBLUniversalOwner inTBLUniversalOwner, TBLUser inTBLUser)
		{
			// Both rows are read without null checks, so passing a null row throws a
			// NullReferenceException.
			this.OwnerID = inTBLUniversalOwner.OwnerID;
			this.OwnerCD = inTBLUniversalOwner.OwnerCD;
			this.OwnerName = inTBLUniversalOwner.OwnerName;
			this.UserID = inTBLUser.UserID;
			this.UserCD = inTBLUser.UserCD;
			this.UserName = inTBLUser.UserName;
			this.MailAddr = inTBLUser.MailAddr;
		}
		
		
		
		
		
		
		
		/// <summary>
		/// このクラスのJSON文字列を返す。
		/// </summary>
		public override string GetJsonString()
		{
			return JsonProfile.GetJsonString(this);
        }

        #region BrgJsonプロパティDataMember対象
		/// <summary>
		/// Every member has a plain DataMember, so nulls are written as JSON null and any key may
		/// be missing on read.
		/// </summary>
		[DataMember]
		public string OwnerID { get; set; }

		[DataMember]
		public string OwnerCD { get; set; }

		[DataMember]
		public string OwnerName { get; set; }

		[DataMember]
		public string UserID { get; set; }

		[DataMember]
		public string UserCD { get; set; }

		[DataMember]
		public string UserName { get; set; }

		[DataMember]
		public string MailAddr { get; set; }
        #endregion BrgJsonプロパティDataMember対象

    }
}
