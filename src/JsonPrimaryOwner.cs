/*
 * Carries one owner record as JSON in both directions through DataContractJsonSerializer. The
 * table-based constructor fills the fields from a TBLUniversalOwner row and an optional
 * TBLDepartment row. It converts the billing type to the JSON enum, shows an end time at the
 * maximum date as an empty EndDate, and writes dates as local date strings. The static GetObject
 * and GetJsonString parse and write the JSON, and the instance GetJsonString override calls the
 * static one. Members marked IgnoreDataMember are never written; they derive UTCDateTime values
 * from the serialized strings and numbers.
 */
using lorrevia.com.BCL.DB;
using lorrevia.com.Bridge.Common;
using lorrevia.com.Bridge.Json;
using System;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;
using System.Text;
using lorrevia.com.BCL.BusinessLogic;
using lorrevia.com.BCL.DB.ItemRelatedLogic;
namespace lorrevia.com.UCS.Json
{
	/// <summary>
	/// オーナー情報取得REST API
	/// <para>Get 認証不要</para>
	/// <para>データ本体はTBLUniversalOwner, TBLDepartment</para>
	/// <para>リクエストクラスはJsonPrimaryOwner</para>
	/// <para>レスポンスクラスはJsonPrimaryOwner</para>
	/// </summary>
	[DataContract]
	public class JsonPrimaryOwner : JsonBase
	{
        /// <summary>
        /// JSON文字列からオブジェクトを生成する。
        /// </summary>
        public static JsonPrimaryOwner GetObject(string inJsonString)
		{
            // The text is encoded as UTF-16 bytes for the serializer to read. A key declared
            // IsRequired that is absent makes ReadObject throw a SerializationException, so JSON
            // without OwnerID, for example, fails here.
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(JsonPrimaryOwner));
            MemoryStream stream = new MemoryStream(Encoding.Unicode.GetBytes(inJsonString));
            return (JsonPrimaryOwner)serializer.ReadObject(stream);
        }

		/// <summary>
		/// このクラスのJSON文字列を返す。
		/// </summary>
		public static string GetJsonString(JsonPrimaryOwner inJsonPrimaryOwner)
		{
			DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(JsonPrimaryOwner));
			MemoryStream stream = new MemoryStream();
			serializer.WriteObject(stream, inJsonPrimaryOwner);
			// WriteObject leaves the position at the end of the written JSON; without rewinding,
			// ReadToEnd would return an empty string.
			stream.Position = 0;
			// StreamReader reads UTF-8 by default, which matches what WriteObject writes by
			// default.
			return new StreamReader(stream).ReadToEnd();
		}

        public JsonPrimaryOwner()
        {
		}

		public JsonPrimaryOwner(TBLUniversalOwner inTBLUniversalOwner, TBLDepartment inTBLDepartment)
		{
			this.OwnerID = inTBLUniversalOwner.OwnerID;
			this.OwnerCD = inTBLUniversalOwner.OwnerCD;
			this.OwnerName = inTBLUniversalOwner.OwnerName;
			// Any database billing value other than Sales, Online or Internal becomes Admin here.
			this.BillingType = JsonPrimaryOwner.GetJsonBillingType(inTBLUniversalOwner.BillingType);
			this.NoCharge = inTBLUniversalOwner.NoCharge;
			this.BillingCD = inTBLUniversalOwner.BillingCD;
			// A missing department row is allowed. It yields an empty DepartmentCD, which is still
			// written, because EmitDefaultValue drops only null strings.
			if (inTBLDepartment == null)
			{
				this.DepartmentCD = string.Empty;
			}
			else
			{
				this.DepartmentCD = inTBLDepartment.DepartmentCD;
			}
			this.OwnerAttributeCD = inTBLUniversalOwner.PrimaryOwnerAttributeCD;

			// 有効期間
			this.StartDate = inTBLUniversalOwner.OwnerStartTime.SaveLocalDate;
			// 終了
			if(inTBLUniversalOwner.OwnerEndTime.DateTime == UTCDateTime.MaxDateTime.DateTime)
			{
				// The maximum date marks an open-ended period and is shown as an empty EndDate, so
				// EndDate_UTCDateTime returns null for it instead of parsing.
				this.EndDate = string.Empty;
			}
			else
			{
				this.EndDate = inTBLUniversalOwner.OwnerEndTime.SaveLocalDate;
			}

            // 費用担当者
			this.CostPerson_Manager = new JsonCostPerson(inTBLUniversalOwner.CostPerson_Manager);
			this.CostPerson_Operator = new JsonCostPerson(inTBLUniversalOwner.CostPerson_Operator);
			// The setter stores the time as a nullable number through GetTimeNumber_Null, so the
			// JSON carries CostPerson_UpdateTime and not the UTCDateTime.
			this.CostPerson_UpdateTime_UTCDateTime = inTBLUniversalOwner.CostPerson_UpdateTime;

			// One instant is taken so that both last-month lookups below measure from the same
			// month, even if the clock crosses a month boundary between the two calls.
			UTCDateTime thisMonth_UTCDateTime = UTCDateTime.NowDateTime;
			// 今月のコスト移動
			this.CostMove = new JsonCostMove(inTBLUniversalOwner.CostMove);
			// 先月のコスト移動
			this.CostMove_LastMonth = new JsonCostMove(inTBLUniversalOwner.GetCurrentCostMove_LastMonth(thisMonth_UTCDateTime));
			this.CostMove_UpdateTime_UTCDateTime = inTBLUniversalOwner.CostMove_UpdateTime;

			// 今月のキッカープラン
			this.KickerPlan = inTBLUniversalOwner.KickerPlan;
			// 先月のキッカープラン
			this.KickerPlan_LastMonth = inTBLUniversalOwner.GetCurrentKickerPlan_LastMonth(thisMonth_UTCDateTime);
			this.KickerPlan_UpdateTime_UTCDateTime = inTBLUniversalOwner.KickerPlan_UpdateTime;
		}
		
		
		/// <summary>
		/// DB値からJSON値へ変換する。
		/// <para>値が対応してなければBillingTypeCode.Adminを返す。</para>
		/// </summary>
		public static BillingTypeCode GetJsonBillingType(lorrevia.com.BCL.DB.BillingTypeCode inDBBillingType)
		{
			// The two enums are distinct types with matching member names, so each value is
			// compared explicitly; any other value falls to Admin.
			if (inDBBillingType == lorrevia.com.BCL.DB.BillingTypeCode.Sales)
			{
				return BillingTypeCode.Sales;
			}
			else if (inDBBillingType == lorrevia.com.BCL.DB.BillingTypeCode.Online)
			{
				return BillingTypeCode.Online;
			}
			else if (inDBBillingType == lorrevia.com.BCL.DB.BillingTypeCode.Internal)
			{
				return BillingTypeCode.Internal;
			}
			else
			{
				return BillingTypeCode.Admin;
			}
		}


		/// <summary>
		/// このクラスのJSON文字列を返す。
		/// </summary>
		public override string GetJsonString()
		{
			return JsonPrimaryOwner.GetJsonString(this);
		}
		
        #region JsonプロパティDataMember対象
		/// <summary>
		/// With IsRequired true and EmitDefaultValue false, reading fails when the key is absent
		/// and writing throws when the value is null. OwnerID must therefore be set before
		/// GetJsonString is called.
		/// </summary>
		[DataMember(EmitDefaultValue = false, IsRequired = true)]
		public string OwnerID { get; set; }

		[DataMember(EmitDefaultValue = false, IsRequired = true)]
		public string OwnerCD { get; set; }

		[DataMember(EmitDefaultValue = false, IsRequired = true)]
		public string OwnerName { get; set; }

		/// <summary>
		/// For an enum the default is its zero value, so by the same rule writing throws if
		/// BillingType holds that value.
		/// </summary>
		[DataMember(EmitDefaultValue = false, IsRequired = true)]
		public BillingTypeCode BillingType { get; set; }

		/// <summary>
		/// 費用担当者が必要な請求種別かどうか
		/// <para>Getのみの値</para>
		/// </summary>
		[IgnoreDataMember]
		public bool RequredCostPersonInBillingType
		{
			get
			{
				// Internal and Admin need cost persons; Sales and Online do not. An owner whose
				// database type fell through to Admin in GetJsonBillingType is therefore also
				// treated as needing them.
				if (this.BillingType == BillingTypeCode.Internal) { return true; }
				if (this.BillingType == BillingTypeCode.Admin) { return true; }
				return false;
			}
		}

		/// <summary>
		/// EmitDefaultValue true keeps false in the output, so NoCharge always appears.
		/// </summary>
		[DataMember(EmitDefaultValue = true, IsRequired = true)]
		public bool NoCharge { get; set; }

		/// <summary>
		/// This member is optional: a null BillingCD is left out of the JSON, and a missing key
		/// reads as null.
		/// </summary>
		[DataMember(EmitDefaultValue = false, IsRequired = false)]
		public string BillingCD { get; set; }

		[DataMember(EmitDefaultValue = false, IsRequired = false)]
		public string DepartmentCD { get; set; }


		[DataMember(EmitDefaultValue = false, IsRequired = true)]
		public string OwnerAttributeCD { get; set; }

		/// <summary>
		/// 有効期間開始日
		/// </summary>
		[DataMember(EmitDefaultValue = false, IsRequired = true)]
		public string StartDate { get; set; }

		[IgnoreDataMember]
		public UTCDateTime StartDate_UTCDateTime
		{
			get
			{
				// The conversion is cached on first read; changing StartDate afterwards does not
				// change the value returned.
				if(this.m_StartDate_UTCDateTime == null)
				{
					// The string 19000101 maps straight to MinDateTime instead of being parsed.
					if (this.StartDate == "19000101")
					{
						this.m_StartDate_UTCDateTime = UTCDateTime.MinDateTime;
					}
					else
					{
						// Other strings are parsed by the UTCDateTime constructor with true as its
						// second argument, the same form EndDate_UTCDateTime uses.
						this.m_StartDate_UTCDateTime = new UTCDateTime(this.StartDate, true);
					}
				}
				return this.m_StartDate_UTCDateTime;
			}
		}
		private UTCDateTime m_StartDate_UTCDateTime;


		/// <summary>
		/// 有効期間終了日　無ければ""
		/// </summary>
		[DataMember(EmitDefaultValue = false, IsRequired = false)]
		public string EndDate { get; set; }

		[IgnoreDataMember]
		public UTCDateTime EndDate_UTCDateTime
		{
			get
			{
				// Emptiness is checked before the cache, so an EndDate cleared after a first read
				// still gives null.
				if (string.IsNullOrEmpty(this.EndDate))
				{
					return null;
				}
				if(this.m_EndDate_UTCDateTime == null)
				{
					this.m_EndDate_UTCDateTime = new UTCDateTime(this.EndDate, true);
				}
				return this.m_EndDate_UTCDateTime;
			}
		}
		private UTCDateTime m_EndDate_UTCDateTime;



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
		/// 費用情報更新時間
		/// </summary>
		[DataMember(EmitDefaultValue = false, IsRequired = false)]
		public long? CostPerson_UpdateTime { get; set; }

		[IgnoreDataMember]
		public UTCDateTime CostPerson_UpdateTime_UTCDateTime 
		{ 
			get
			{
				// A null number gives a null UTCDateTime. Setting null clears the number, which is
				// then left out of the JSON.
				return JsonBase.GetUTCDateTime_Null(this.CostPerson_UpdateTime);
			}
			set 
			{ 
				this.CostPerson_UpdateTime = JsonBase.GetTimeNumber_Null(value); 
			}
		}



		/// <summary>
		/// コスト情報
		/// <para>year100</para>
		/// <para>month1、month2... 月毎</para>
		/// </summary>
		[DataMember(EmitDefaultValue = false, IsRequired = false)]
		public JsonCostMove CostMove { get; set; }


		/// <summary>
		/// 先月のコスト情報
		/// <para>年度を含めて月の上書き情報は先月付きに格納している</para>
		/// <para>year100</para>
		/// <para>month1、month2... 月毎</para>
		/// </summary>
		[DataMember(EmitDefaultValue = false, IsRequired = false)]
		public JsonCostMove CostMove_LastMonth { get; set; }



		/// <summary>
		/// コスト移動情報更新時間
		/// </summary>
		[DataMember(EmitDefaultValue = false, IsRequired = false)]
		public long? CostMove_UpdateTime { get; set; }

		[IgnoreDataMember]
		public UTCDateTime CostMove_UpdateTime_UTCDateTime
		{
			get
			{
				// Same nullable conversion as CostPerson_UpdateTime_UTCDateTime, applied to
				// CostMove_UpdateTime.
				return JsonBase.GetUTCDateTime_Null(this.CostMove_UpdateTime);
			}
			set
			{
				this.CostMove_UpdateTime = JsonBase.GetTimeNumber_Null(value);
			}
		}





		/// <summary>
		/// キッカープラン
		/// </summary>
		[DataMember(EmitDefaultValue = false, IsRequired = false)]
		public KickerPlanCode? KickerPlan { get; set; }

		/// <summary>
		/// 先月のキッカープラン
		/// </summary>
		[DataMember(EmitDefaultValue = false, IsRequired = false)]
		public KickerPlanCode? KickerPlan_LastMonth { get; set; }


		/// <summary>
		/// キッカープラン更新時間
		/// </summary>
		[DataMember(EmitDefaultValue = false, IsRequired = false)]
		public long? KickerPlan_UpdateTime { get; set; }

		[IgnoreDataMember]
		public UTCDateTime KickerPlan_UpdateTime_UTCDateTime
		{
			get
			{
				// Same nullable conversion, applied to KickerPlan_UpdateTime.
				return JsonBase.GetUTCDateTime_Null(this.KickerPlan_UpdateTime);
			}
			set
			{
				this.KickerPlan_UpdateTime = JsonBase.GetTimeNumber_Null(value);
			}
		}
		#endregion JsonプロパティDataMember対象
	}
}
