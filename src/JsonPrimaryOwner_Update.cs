/*
 * Reads and validates an owner update request. GetObject deserializes the JSON, then checks the
 * name, billing type, no-charge flag, billing code, department code and owner attribute, then the
 * cost persons and cost move. The order matters, because later checks use the checked BillingType
 * and NoCharge. Unlike registration, it handles no owner code, start or end date, or user fields,
 * and returns no settings to the caller.
 */
using lorrevia.com.BCL.DB;
using lorrevia.com.BCL.DB.ItemRelatedLogic;
using lorrevia.com.BCL.BusinessLogic;
using lorrevia.com.Bridge.Common;
using lorrevia.com.Bridge.Json;
using lorrevia.com.UCS.BusinessLogic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using lorrevia.com.BCL.DB.LogicBase;

namespace lorrevia.com.UCS.Json
{
	/// <summary>
	/// オーナー情報更新REST API
	/// <para>Put 認証不要</para>
	/// <para>データ本体はTBLUniversalOwner, TBLDepartment</para>
	/// <para>リクエストクラスはJsonPrimaryOwner_Update</para>
	/// </summary>
	[DataContract]
	public class JsonPrimaryOwner_Update : JsonBase
	{
        /// <summary>
        /// JSON文字列からオブジェクトを生成し、各値を検証する。
        /// </summary>
        public static JsonPrimaryOwner_Update GetObject(string inJsonString)
		{
			// INIInstance is the same loaded instance that the insert path gets from GetInstance.
			INICentralValues tINICentralValues = INICentralValues.INIInstance;
			DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(JsonPrimaryOwner_Update));
			MemoryStream stream = new MemoryStream(Encoding.Unicode.GetBytes(inJsonString));
			// A missing required key makes ReadObject throw before any check runs. This includes
			// BillingCD and DepartmentCD, which are required here but optional on registration.
			JsonPrimaryOwner_Update ins = (JsonPrimaryOwner_Update)serializer.ReadObject(stream);

			ins.OwnerName = JsonCommon.CheckOwnerName(ins.OwnerName);
			ins.BillingType = JsonCommon.CheckBillingType(tINICentralValues, ins.BillingType);
			// NoCharge is checked after BillingType, and both are settled before the BillingCD,
			// DepartmentCD and cost move checks use them.
			ins.NoCharge = JsonCommon.CheckNoCharge(ins.BillingType, ins.NoCharge);
			ins.BillingCD = JsonCommon.CheckBillingCD(ins.BillingType, ins.NoCharge, ins.BillingCD);
			ins.DepartmentCD = JsonCommon.CheckDepartmentCD(tINICentralValues.Use_App_DepartmentControl, ins.BillingType, ins.DepartmentCD);
			ins.OwnerAttributeCD = JsonCommon.CheckOwnerAttributeCD(ins.OwnerAttributeCD);
			
			// Nothing is assigned from these calls; they run only as checks.
			JsonCommon.CheckCostPerson(tINICentralValues.Owner_AllowCostPerson, tINICentralValues.Owner_CostPerson_MailAddrPattern, ins.BillingType, ins.CostPerson_Manager);
			JsonCommon.CheckCostPerson(tINICentralValues.Owner_AllowCostPerson, tINICentralValues.Owner_CostPerson_MailAddrPattern, ins.BillingType, ins.CostPerson_Operator);
			JsonCommon.CheckCostMove(tINICentralValues.Owner_AllowCostMove, ins.BillingType, ins.NoCharge, ins.CostMove);
			return ins;
		}

		/// <summary>
		/// このクラスのJSON文字列を返す。
		/// </summary>
		public static string GetJsonString(JsonPrimaryOwner_Update inJsonPrimaryOwner_Update)
		{
			DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(JsonPrimaryOwner_Update));
			MemoryStream stream = new MemoryStream();
			serializer.WriteObject(stream, inJsonPrimaryOwner_Update);
			stream.Position = 0;
			return new StreamReader(stream).ReadToEnd();
		}

		public JsonPrimaryOwner_Update()
        {
		}

		/// <summary>
		/// このクラスのJSON文字列を返す。
		/// </summary>
		public override string GetJsonString()
		{
			return JsonPrimaryOwner_Update.GetJsonString(this);
        }

        #region JsonプロパティDataMember対象
		[DataMember(EmitDefaultValue = false, IsRequired = true)]
		public string OwnerName { get; set; }

		/// <summary>
		/// Here BillingType is written even at the enum's zero value, unlike the other owner
		/// contracts, where that value makes writing throw.
		/// </summary>
		[DataMember(EmitDefaultValue = true, IsRequired = true)]
		public BillingTypeCode BillingType { get; set; }

		[DataMember(EmitDefaultValue = true, IsRequired = true)]
		public bool NoCharge { get; set; }

		[DataMember(EmitDefaultValue = false, IsRequired = true)]
		public string BillingCD{get;set;}

		[DataMember(EmitDefaultValue = false, IsRequired = true)]
		public string DepartmentCD{get;set;}


		[DataMember(EmitDefaultValue = false, IsRequired = true)]
		public string OwnerAttributeCD { get; set; }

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
}
