/*
 * Reads and validates an owner registration request, and defines the reply that carries the new
 * owner's codes. GetObject deserializes the JSON, then runs each field through JsonCommon checks
 * in an order where later checks use earlier results. BillingType comes first, then NoCharge, then
 * the billing attribute picked from the central settings, which drives the start date, the billing
 * code and the owner code. It also derives StartTime and EndTime, which are never serialized, and
 * hands the settings and attribute it used back to the caller. JsonPrimaryOwner_Insert_Result is a
 * plain contract whose four members are written even when null.
 */
using lorrevia.com.BCL.DB;
using lorrevia.com.BCL.DB.ItemRelatedLogic;
using lorrevia.com.BCL.BusinessLogic;
using lorrevia.com.Bridge.Common;
using lorrevia.com.Bridge.Json;
using lorrevia.com.UCS.BusinessLogic;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using lorrevia.com.BCL.DB.LogicBase;

namespace lorrevia.com.UCS.Json
{
	/// <summary>
	/// オーナー情報登録REST API
	/// <para>Post 認証不要</para>
	/// <para>データ本体はTBLUniversalOwner, TBLDepartment</para>
	/// <para>リクエストクラスはJsonPrimaryOwner_Insert</para>
	/// <para>レスポンスクラスはJsonPrimaryOwner_Insert_Result</para>
	/// </summary>
	[DataContract]
	public class JsonPrimaryOwner_Insert : JsonBase
	{
		/// <summary>
		/// JSON文字列からオブジェクトを生成し、各値を検証する。
		/// </summary>
		public static JsonPrimaryOwner_Insert GetObject(string inJsonString, out INICentralValues outINICentralValues, out INIBillingAttribute outINIBillingAttribute)
		{
			// The settings are fetched before parsing, so one instance serves every check and is
			// also returned to the caller.
			outINICentralValues = INICentralValues.GetInstance();
			DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(JsonPrimaryOwner_Insert));
			MemoryStream stream = new MemoryStream(Encoding.Unicode.GetBytes(inJsonString));
			// ReadObject throws if any IsRequired key is absent, before any check below runs. The
			// default constructor does not run here, so unsent optional members stay null, except
			// UserPassword, which OnDeserializing sets.
			JsonPrimaryOwner_Insert ins = (JsonPrimaryOwner_Insert)serializer.ReadObject(stream);

			ins.OwnerName = JsonCommon.CheckOwnerName(ins.OwnerName);
			// BillingType is settled first because the NoCharge, attribute, BillingCD,
			// DepartmentCD and OwnerCD steps all take its checked value.
			ins.BillingType = JsonCommon.CheckBillingType(outINICentralValues, ins.BillingType);
			ins.NoCharge = JsonCommon.CheckNoCharge(ins.BillingType, ins.NoCharge);
			// The attribute is chosen from the checked BillingType, so the start-date, trial and
			// owner-code rules follow the value actually kept.
			outINIBillingAttribute = JsonPrimaryOwner_Insert.GetINIBillingAttribute(outINICentralValues, ins.BillingType);
			// StartTime is derived from StartDate under the attribute and NoCharge rules; the
			// EndTime computation below depends on it, so this step must come first.
			ins.StartTime = JsonCommon.CheckStartDate(outINICentralValues, outINIBillingAttribute, ins.NoCharge, ins.StartDate);
			ins.BillingCD = JsonCommon.CheckBillingCD(ins.BillingType, ins.NoCharge, ins.BillingCD);
			ins.DepartmentCD = JsonCommon.CheckDepartmentCD(outINICentralValues.Use_App_DepartmentControl, ins.BillingType, ins.DepartmentCD);
			ins.OwnerAttributeCD = JsonCommon.CheckOwnerAttributeCD(ins.OwnerAttributeCD);
			ins.WebGateRouteCD = JsonCommon.CheckWebGateRouteCD(ins.WebGateRouteCD);

			// The owner code check takes BillingType and NoCharge together with the attribute's
			// AllowAutoCD flag and both AutoCD_Prefix values.
			ins.OwnerCD = JsonCommon.CheckOwnerCD_Insert(ins.OwnerCD, ins.BillingType, ins.NoCharge, outINIBillingAttribute.AllowAutoCD, outINIBillingAttribute.AutoCD_Prefix, outINIBillingAttribute.AutoCD_Prefix_Trial);

			// 有効期間終了日
			ins.EndTime = UTCDateTime.MaxDateTime;
			// By default the period has no end. Only a no-charge owner whose attribute has
			// TrialDays other than -1 gets an end, so -1 leaves even a no-charge owner open-ended.
			if (ins.NoCharge == true && outINIBillingAttribute.TrialDays != -1)
			{
				// 試用期間あり
				ins.EndTime = new UTCDateTime(ins.StartTime.DateTime.AddDays(outINIBillingAttribute.TrialDays + 1d));
				// The end set above lies TrialDays + 1 days after StartTime: with TrialDays 14 and
				// a start at 00:00 on the 1st, it is 00:00 on the 16th.
				ins.EndTime.AddMilliseconds(-1d);
			}
			ins.UserCD = JsonCommon.CheckUserCD(ins.UserCD);
			ins.UserName = JsonCommon.CheckUserName(ins.UserName);
			// The mail address is checked under the EnterpriseAdmin role, as is the API permission
			// below, so the user sent with the owner is checked as that role.
			ins.UserMailAddr = JsonCommon.CheckMailAddr(UserRoleTypeCode.EnterpriseAdmin, ins.UserMailAddr);
			ins.UserRemarks = JsonCommon.CheckUserRemarks(ins.UserRemarks);
			ins.UserAllowAPI = JsonCommon.CheckAllowAPI(ins.UserAllowAPI, UserRoleTypeCode.EnterpriseAdmin);
			// An absent password is the one generated during deserialization, and it still goes
			// through this check.
			ins.UserPassword = JsonCommon.CheckUserPassword(ins.UserPassword);

			// These calls run only as checks; nothing is assigned from them. Both cost persons are
			// checked against the same setting and mail pattern.
			JsonCommon.CheckCostPerson(outINICentralValues.Owner_AllowCostPerson, outINICentralValues.Owner_CostPerson_MailAddrPattern, ins.BillingType, ins.CostPerson_Manager);
			JsonCommon.CheckCostPerson(outINICentralValues.Owner_AllowCostPerson, outINICentralValues.Owner_CostPerson_MailAddrPattern, ins.BillingType, ins.CostPerson_Operator);
			JsonCommon.CheckCostMove(outINICentralValues.Owner_AllowCostMove, ins.BillingType, ins.NoCharge, ins.CostMove);
			return ins;
		}

		/// <summary>
		/// Online, Sales and Internal each have their own attribute. Any other type, Admin
		/// included, uses the Admin attribute, the same fallback GetJsonBillingType uses.
		/// </summary>
		internal static INIBillingAttribute GetINIBillingAttribute(INICentralValues inINICentralValues, BillingTypeCode inBillingType)
		{
			if (inBillingType == BillingTypeCode.Online)
			{
				return inINICentralValues.Owner_BillingAttribute_Online;
			}
			else if (inBillingType == BillingTypeCode.Sales)
			{
				return inINICentralValues.Owner_BillingAttribute_Sales;
			}
			else if (inBillingType == BillingTypeCode.Internal)
			{
				return inINICentralValues.Owner_BillingAttribute_Internal;
			}
			else
			{
				return inINICentralValues.Owner_BillingAttribute_Admin;
			}
		}

		/// <summary>
		/// このクラスのJSON文字列を返す。
		/// </summary>
		public static string GetJsonString(JsonPrimaryOwner_Insert inJsonPrimaryOwner_Insert)
		{
			DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(JsonPrimaryOwner_Insert));
			MemoryStream stream = new MemoryStream();
			serializer.WriteObject(stream, inJsonPrimaryOwner_Insert);
			// Rewinding is needed because WriteObject leaves the position at the end, and
			// ReadToEnd would otherwise return nothing.
			stream.Position = 0;
			return new StreamReader(stream).ReadToEnd();
		}

		public JsonPrimaryOwner_Insert()
		{
			// These defaults serve objects built in code: the serializer skips the constructor,
			// and a request must carry the OwnerAttributeCD and StartDate keys (IsRequired).
			this.OwnerAttributeCD = Code_OwnerAttributeCD.Default_OwnerAttributeCD;
			// The default start date is checked against the trial and billing rules like a sent one.
			this.StartDate = "19700101";
            // A password is always generated at construction, and it is kept only when the object
            // is sent without one.
            this.UserPassword = GenerateMethod.GeneratePassword();
            
        }

		/// <summary>
		/// The serializer skips the constructor, so a request is given its generated password here;
		/// it is kept only when the request has no UserPassword key.
		/// </summary>
		[OnDeserializing]
		private void OnDeserializing(StreamingContext inContext)
		{
			this.UserPassword = GenerateMethod.GeneratePassword();
		}

		/// <summary>
		/// このクラスのJSON文字列を返す。
		/// </summary>
		public override string GetJsonString()
		{
			return JsonPrimaryOwner_Insert.GetJsonString(this);
        }

        #region JsonプロパティDataMember対象
		[DataMember(EmitDefaultValue = false, IsRequired = true)]
		public string OwnerCD { get; set; }

		[DataMember(EmitDefaultValue = false, IsRequired = true)]
		public string OwnerName { get; set; }

		[DataMember(EmitDefaultValue = false, IsRequired = true)]
		public BillingTypeCode BillingType { get; set; }

		[DataMember(EmitDefaultValue = true, IsRequired = true)]
		public bool NoCharge { get; set; }

		[DataMember(EmitDefaultValue = false, IsRequired = false)]
		public string BillingCD{get;set;}

		[DataMember(EmitDefaultValue = false, IsRequired = false)]
		public string DepartmentCD{get;set;}


		[DataMember(EmitDefaultValue = false, IsRequired = true)]
		public string OwnerAttributeCD { get; set; }

		/// <summary>
		/// WebGateRouteCD must be sent in the request and is run through its own check.
		/// JsonPrimaryOwner has no member with this name.
		/// </summary>
		[DataMember(EmitDefaultValue = false, IsRequired = true)]
        public string WebGateRouteCD { get; set; }

		[DataMember(EmitDefaultValue = false, IsRequired = true)]
		public string StartDate { get; set; }

		/// <summary>
		/// API操作者のローカルタイムから計算された値
		/// </summary>
		[IgnoreDataMember]
		public UTCDateTime StartTime { get; private set; }

		/// <summary>
		/// API操作者のローカルタイムから計算された値
		/// </summary>
		[IgnoreDataMember]
		public UTCDateTime EndTime { get; private set; }


		[DataMember(EmitDefaultValue = false, IsRequired = false)]
		public string UserCD { get; set; }

		[DataMember(EmitDefaultValue = false, IsRequired = false)]
		public string UserName { get; set; }

		/// <summary>
		/// UserMailAddr and UserRemarks must be sent, while UserCD and UserName may be omitted.
		/// </summary>
		[DataMember(EmitDefaultValue = false, IsRequired = true)]
		public string UserMailAddr { get; set; }

		/// <summary>
		/// The four user flags are required, and EmitDefaultValue true makes them always written,
		/// so false is sent explicitly.
		/// </summary>
		[DataMember(EmitDefaultValue = true, IsRequired = true)]
		public bool UserEnable { get; set; }

		[DataMember(EmitDefaultValue = false, IsRequired = true)]
		public string UserRemarks { get; set; }
        
		[DataMember(EmitDefaultValue = true, IsRequired = true)]
        public bool UserAllowWebLogin { get; set; }

		[DataMember(EmitDefaultValue = true, IsRequired = true)]
        public bool UserAllowAPI { get; set; }

		[DataMember(EmitDefaultValue = true, IsRequired = true)]
		public bool UserReceiveCenterNotification { get; set; }

        /// <summary>
        /// パスワード
        /// </summary>
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string UserPassword { get; set; }


		/// <summary>
		/// 技術担当者
		/// </summary>
		[DataMember(EmitDefaultValue = false, IsRequired = false)]
		public JsonCostPerson CostPerson_Manager { get; set; }

		/// <summary>
		/// 営業担当者
		/// </summary>
		[DataMember(EmitDefaultValue = false, IsRequired = false)]
		public JsonCostPerson CostPerson_Operator { get; set; }

		/// <summary>
		/// コスト
		/// <para>year100</para>
		/// <para>month1、month2... 月毎</para>
		/// </summary>
		[DataMember(EmitDefaultValue = false, IsRequired = false)]
		public JsonCostMove CostMove { get; set; }
        #endregion JsonプロパティDataMember対象
    }

	/// <summary>
	/// オーナー情報登録REST API error_descriptionに格納される情報
	/// </summary>
	[DataContract]
	public class JsonPrimaryOwner_Insert_Result : JsonBase
	{
		/// <summary>
		/// JSON文字列からオブジェクトを生成する。
		/// </summary>
		public static JsonPrimaryOwner_Insert_Result GetObject(string inJsonString)
		{
			DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(JsonPrimaryOwner_Insert_Result));
			MemoryStream stream = new MemoryStream(Encoding.Unicode.GetBytes(inJsonString));
			return (JsonPrimaryOwner_Insert_Result)serializer.ReadObject(stream);
		}

		/// <summary>
		/// このクラスのJSON文字列を返す。
		/// </summary>
		public static string GetJsonString(JsonPrimaryOwner_Insert_Result inJsonPrimaryOwner_Insert_Result)
		{
			DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(JsonPrimaryOwner_Insert_Result));
			MemoryStream stream = new MemoryStream();
			serializer.WriteObject(stream, inJsonPrimaryOwner_Insert_Result);
			stream.Position = 0;
			return new StreamReader(stream).ReadToEnd();
		}

		public JsonPrimaryOwner_Insert_Result()
		{
		}
		/// <summary>
		/// このクラスのJSON文字列を返す。
		/// </summary>
		public override string GetJsonString()
		{
			return JsonPrimaryOwner_Insert_Result.GetJsonString(this);
		}

        #region JsonプロパティDataMember対象
		/// <summary>
		/// Members without options are written as JSON null when unset, and may be missing on read.
		/// </summary>
		[DataMember]
		public string OwnerID { get; set; }

		[DataMember]
		public string OwnerCD { get; set; }

		[DataMember]
		public SharedOrderTypeCode SharedOrderType { get; set; }

		[DataMember]
		public string SharedCD { get; set; }
        #endregion JsonプロパティDataMember対象
    }
}
