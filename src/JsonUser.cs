/*
 * Converts user data between the database row type TBLUser and JSON payloads, with one
 * data-contract class per shape: a full user view, a list wrapper, an insert request and its
 * result, a phone-number view and a password reset request. The views built from TBLUser translate
 * the database enums into the JSON enums of the same names. The two request classes run their
 * input through JsonCommon checks right after reading it. Each class pairs a static GetObject and
 * GetJsonString with an instance GetJsonString override of JsonBase, all built on
 * DataContractJsonSerializer over a MemoryStream.
 */
using System.IO;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using lorrevia.com.Bridge.Json;
using lorrevia.com.BCL.DB;

namespace lorrevia.com.UCS.Json
{
	/// <summary>
	/// Carries the user's ID and lockout state but has no password member, so serializing it cannot
	/// include one.
	/// </summary>
	[DataContractAttribute()]
	public class JsonUser : JsonBase
	{
		public static JsonUser GetObject(string inJsonString)
		{
			var theSerializer = new DataContractJsonSerializer(typeof(JsonUser));
			// Unlike JsonUser_Insert.GetObject, this runs no checks, so each member holds what the
			// JSON gave, or its default when absent.
			var theMemoryStream = new MemoryStream(Encoding.Unicode.GetBytes(inJsonString));

			return (JsonUser)theSerializer.ReadObject(theMemoryStream);
		}

		public static string GetJsonString(JsonUser inJsonUser)
		{
			var theSerializer = new DataContractJsonSerializer(typeof(JsonUser));
			var theMemoryStream = new MemoryStream();

			theSerializer.WriteObject(theMemoryStream, inJsonUser);
			// Rewinding is needed because WriteObject leaves the position at the end, where
			// ReadToEnd would find nothing.
			theMemoryStream.Position = 0;

			return new StreamReader(theMemoryStream).ReadToEnd();
		}

		public JsonUser()
		: base()
		{
		}

		/// <summary>
		/// The owner codes come from the caller rather than the row, and the array is stored by
		/// reference, so later changes to it show here.
		/// </summary>
		public JsonUser(TBLUser inTBLUser, string[] inAllowOwnerCDs)
		: base()
		{
			this.UserID = inTBLUser.UserID;
			this.UserCD = inTBLUser.UserCD;
			this.UserName = inTBLUser.UserName;
			this.MailAddr = inTBLUser.MailAddr;

			// Admin in the database maps to FullController in JSON; the other six roles keep their
			// names. Any other role throws a UserException naming the user code, so a new database
			// role must be mapped here before such a user can be converted.
			if(inTBLUser.UserRoleType == BCL.DB.UserRoleTypeCode.Admin)
			{
				this.UserRoleType = UserRoleTypeCode.FullController;
			}
			else if(inTBLUser.UserRoleType == BCL.DB.UserRoleTypeCode.Controller)
			{
				this.UserRoleType = UserRoleTypeCode.Controller;
			}
			else if(inTBLUser.UserRoleType == BCL.DB.UserRoleTypeCode.Sales)
			{
				this.UserRoleType = UserRoleTypeCode.Sales;
			}
			else if(inTBLUser.UserRoleType == BCL.DB.UserRoleTypeCode.EnterpriseAdmin)
			{
				this.UserRoleType = UserRoleTypeCode.EnterpriseAdmin;
			}
			else if(inTBLUser.UserRoleType == BCL.DB.UserRoleTypeCode.NodeAdmin)
			{
				this.UserRoleType = UserRoleTypeCode.NodeAdmin;
			}
			else if(inTBLUser.UserRoleType == BCL.DB.UserRoleTypeCode.ServiceAdmin)
			{
				this.UserRoleType = UserRoleTypeCode.ServiceAdmin;
			}
			else if(inTBLUser.UserRoleType == BCL.DB.UserRoleTypeCode.User)
			{
				this.UserRoleType = UserRoleTypeCode.User;
			}
			else
			{
				throw new Bridge.Common.UserException("Role Not Support:" + inTBLUser.UserCD);
			}

			this.Enable = inTBLUser.Enable;
			this.UserRemarks = inTBLUser.Remarks;
			this.LoginLockout = inTBLUser.LoginLockout;

			this.AllowOwnerCDs = inAllowOwnerCDs;

			this.AllowWebLogin = inTBLUser.AllowWebLogin;
			this.AllowAPI = inTBLUser.AllowAPI;
			this.AllowDTSUpload = inTBLUser.AllowDTSUpload;
			this.AllowDTSDownload = inTBLUser.AllowDTSDownload;

			this.UseTwoFactorAuth = inTBLUser.UseTwoFactorAuth;
			this.ForceTwoFactorAuth = inTBLUser.ForceTwoFactorAuth;
			this.AllowViewBillingInfo = inTBLUser.AllowViewBillingInfo;

			this.ReceiveCenterNotification = inTBLUser.ReceiveCenterNotification;
			this.ReceiveMailNotification = inTBLUser.ReceiveMailNotification;
		}

		public override string GetJsonString()
		{
			return JsonUser.GetJsonString(this);
		}

		[DataMemberAttribute()]
		public string UserID { get; set; }

		[DataMemberAttribute()]
		public string UserCD { get; set; }

		[DataMemberAttribute()]
		public string UserName { get; set; }

		[DataMemberAttribute()]
		public UserRoleTypeCode UserRoleType { get; set; }

		[DataMemberAttribute()]
		public string MailAddr { get; set; }

		[DataMemberAttribute()]
		public bool Enable { get; set; }

		[DataMemberAttribute()]
		public bool LoginLockout { get; set; }

		[DataMemberAttribute()]
		public string UserRemarks { get; set; }

		[DataMemberAttribute()]
		public string[] AllowOwnerCDs { get; set; }

		[DataMemberAttribute()]
		public bool AllowWebLogin { get; set; }

		[DataMemberAttribute()]
		public bool AllowAPI { get; set; }

		[DataMemberAttribute()]
		public bool AllowDTSUpload { get; set; }

		[DataMemberAttribute()]
		public bool AllowDTSDownload { get; set; }

		[DataMemberAttribute()]
		public bool UseTwoFactorAuth { get; set; }

		[DataMemberAttribute()]
		public bool ForceTwoFactorAuth { get; set; }

		[DataMemberAttribute()]
		public bool AllowViewBillingInfo { get; set; }

		[DataMemberAttribute()]
		public bool ReceiveCenterNotification { get; set; }

		[DataMemberAttribute()]
		public bool ReceiveMailNotification { get; set; }
	}

	/// <summary>
	/// Wraps the array so a list of users serializes as one JSON object with a Users member rather
	/// than a bare array.
	/// </summary>
	[DataContractAttribute()]
	public class JsonUsers : JsonBase
	{
		public static JsonUsers GetObject(string inJsonString)
		{
			var theSerializer = new DataContractJsonSerializer(typeof(JsonUsers));
			var theMemoryStream = new MemoryStream(Encoding.Unicode.GetBytes(inJsonString));

			return (JsonUsers)theSerializer.ReadObject(theMemoryStream);
		}

		public static string GetJsonString(JsonUsers inJsonUsers)
		{
			var theSerializer = new DataContractJsonSerializer(typeof(JsonUsers));
			var theMemoryStream = new MemoryStream();

			theSerializer.WriteObject(theMemoryStream, inJsonUsers);
			theMemoryStream.Position = 0;

			return new StreamReader(theMemoryStream).ReadToEnd();
		}

		public JsonUsers()
		: base()
		{
		}

		public override string GetJsonString()
		{
			return JsonUsers.GetJsonString(this);
		}

		[DataMemberAttribute()]
		public JsonUser[] Users { get; set; }
	}

	[DataContractAttribute()]
	public class JsonUser_Insert : JsonBase
	{
		/// <summary>
		/// inAllowAutoCD reaches only the owner-code check. Each checker's return value replaces
		/// the field, so a check can normalise a value as well as reject it.
		/// </summary>
		public static JsonUser_Insert GetObject(string inJsonString, bool inAllowAutoCD)
		{
			var theSerializer = new DataContractJsonSerializer(typeof(JsonUser_Insert));
			var theMemoryStream = new MemoryStream(Encoding.Unicode.GetBytes(inJsonString));

			var theJsonUser = (JsonUser_Insert)theSerializer.ReadObject(theMemoryStream);

			// Order matters: the role is settled before the mail address, owner codes, API flag
			// and billing flag checks, which all take it. AllowAPI is checked before the two
			// transfer flags, which receive the checked value.
			theJsonUser.UserCD = JsonCommon.CheckUserCD(theJsonUser.UserCD);
			theJsonUser.UserName = JsonCommon.CheckUserName(theJsonUser.UserName);
			theJsonUser.UserRoleType = JsonCommon.CheckUserRoleType(theJsonUser.UserRoleType);

			// EnterpriseAdmin gets past the role check but cannot be created through this request;
			// the exception stops before any later check runs.
			if(theJsonUser.UserRoleType == UserRoleTypeCode.EnterpriseAdmin)
			{
				throw new JsonCheckException("Invalid UserRoleType(Not Allowed EnterpriseAdmin)");
			}

			theJsonUser.MailAddr = JsonCommon.CheckMailAddr(theJsonUser.UserRoleType, theJsonUser.MailAddr);
			theJsonUser.UserRemarks = JsonCommon.CheckUserRemarks(theJsonUser.UserRemarks);

			theJsonUser.AllowOwnerCDs = JsonCommon.CheckAllowOwnerCDs(theJsonUser.AllowOwnerCDs, theJsonUser.UserRoleType, inAllowAutoCD);
			theJsonUser.AllowAPI = JsonCommon.CheckAllowAPI(theJsonUser.AllowAPI, theJsonUser.UserRoleType);
			theJsonUser.AllowDTSUpload = JsonCommon.CheckAllowDTSUpload(theJsonUser.AllowAPI, theJsonUser.AllowDTSUpload);
			theJsonUser.AllowDTSDownload = JsonCommon.CheckAllowDTSDownload(theJsonUser.AllowAPI, theJsonUser.AllowDTSDownload);

			// Judged against AllowWebLogin, which goes through no check of its own.
			theJsonUser.ForceTwoFactorAuth = JsonCommon.CheckForceTwoFactorAuth(theJsonUser.AllowWebLogin, theJsonUser.ForceTwoFactorAuth);
			theJsonUser.AllowViewBillingInfo = JsonCommon.CheckAllowViewBillingInfo(theJsonUser.AllowViewBillingInfo, theJsonUser.UserRoleType);

			// Checks the password read from JSON.
			theJsonUser.UserPassword = JsonCommon.CheckUserPassword(theJsonUser.UserPassword);

			// A flag absent from the JSON arrives as null; setting false here lets callers read a
			// definite value. The other nullable flags are left to their checks.
			if(theJsonUser.ReceiveMailNotification == null)
			{
				theJsonUser.ReceiveMailNotification = false;
			}

			return theJsonUser;
		}

		public static string GetJsonString(JsonUser_Insert inJsonUser_Insert)
		{
			var theSerializer = new DataContractJsonSerializer(typeof(JsonUser_Insert));
			var theMemoryStream = new MemoryStream();

			theSerializer.WriteObject(theMemoryStream, inJsonUser_Insert);
			theMemoryStream.Position = 0;

			return new StreamReader(theMemoryStream).ReadToEnd();
		}

		/// <summary>
		/// DataContractJsonSerializer does not run this constructor when reading, so the generated
		/// password applies only to objects built in code. GetObject sees only the JSON's password,
		/// or null when it is missing.
		/// </summary>
		public JsonUser_Insert()
		: base()
		{
			this.UserPassword = Bridge.Common.GenerateMethod.GeneratePassword();
		}

		public override string GetJsonString()
		{
			return JsonUser_Insert.GetJsonString(this);
		}

		[DataMemberAttribute()]
		public string UserCD { get; set; }

		[DataMemberAttribute()]
		public string UserName { get; set; }

		[DataMemberAttribute()]
		public UserRoleTypeCode UserRoleType { get; set; }

		[DataMemberAttribute()]
		public string MailAddr { get; set; }

		[DataMemberAttribute()]
		public bool Enable { get; set; }

		[DataMemberAttribute()]
		public string UserRemarks { get; set; }

		[DataMemberAttribute()]
		public string[] AllowOwnerCDs { get; set; }

		[DataMemberAttribute()]
		public bool AllowWebLogin { get; set; }

		[DataMemberAttribute()]
		public bool AllowAPI { get; set; }

		/// <summary>
		/// Nullable so that a missing value can be told apart from an explicit false; what null
		/// turns into is decided by the JsonCommon check it passes through.
		/// </summary>
		[DataMemberAttribute()]
		public bool? AllowDTSUpload { get; set; }

		[DataMemberAttribute()]
		public bool? AllowDTSDownload { get; set; }

		[DataMemberAttribute()]
		public bool? ForceTwoFactorAuth { get; set; }

		[DataMemberAttribute()]
		public bool? AllowViewBillingInfo { get; set; }

		[DataMemberAttribute()]
		public bool ReceiveCenterNotification { get; set; }

		[DataMemberAttribute()]
		public bool? ReceiveMailNotification { get; set; }

		/// <summary>
		/// A data member like the rest, so GetJsonString output includes the password.
		/// </summary>
		[DataMemberAttribute()]
		public string UserPassword { get; set; }
	}

	/// <summary>
	/// Response to an insert, carrying only the new user's ID.
	/// </summary>
	[DataContractAttribute()]
	public class JsonUser_Insert_Result : JsonBase
	{
		public static JsonUser_Insert_Result GetObject(string inJsonString)
		{
			var theSerializer = new DataContractJsonSerializer(typeof(JsonUser_Insert_Result));
			var theMemoryStream = new MemoryStream(Encoding.Unicode.GetBytes(inJsonString));

			return (JsonUser_Insert_Result)theSerializer.ReadObject(theMemoryStream);
		}

		public static string GetJsonString(JsonUser_Insert_Result inJsonUser_Insert_Result)
		{
			var theSerializer = new DataContractJsonSerializer(typeof(JsonUser_Insert_Result));
			var theMemoryStream = new MemoryStream();

			theSerializer.WriteObject(theMemoryStream, inJsonUser_Insert_Result);
			theMemoryStream.Position = 0;

			return new StreamReader(theMemoryStream).ReadToEnd();
		}

		public JsonUser_Insert_Result()
		: base()
		{
		}

		public override string GetJsonString()
		{
			return JsonUser_Insert_Result.GetJsonString(this);
		}

		[DataMemberAttribute()]
		public string UserID { get; set; }
	}

	[DataContractAttribute()]
	public class JsonPhoneNumber : JsonBase
	{
		public static JsonPhoneNumber GetObject(string inJsonString)
		{
			var theSerializer = new DataContractJsonSerializer(typeof(JsonPhoneNumber));
			var theMemoryStream = new MemoryStream(Encoding.Unicode.GetBytes(inJsonString));

			return (JsonPhoneNumber)theSerializer.ReadObject(theMemoryStream);
		}

		public static string GetJsonString(JsonPhoneNumber inJsonPhoneNumber)
		{
			var theSerializer = new DataContractJsonSerializer(typeof(JsonPhoneNumber));
			var theMemoryStream = new MemoryStream();

			theSerializer.WriteObject(theMemoryStream, inJsonPhoneNumber);
			theMemoryStream.Position = 0;

			return new StreamReader(theMemoryStream).ReadToEnd();
		}

		public JsonPhoneNumber()
		: base()
		{
		}

		/// <summary>
		/// Unlike the role mapping in JsonUser, a database status outside the three listed does not
		/// throw; it falls back to Reject.
		/// </summary>
		public JsonPhoneNumber(TBLUser inTBLUser)
		: base()
		{
			this.PhoneNumber = inTBLUser.PhoneNumber;

			if(inTBLUser.PhoneNumberStatus == BCL.DB.PhoneNumberStatusCode.None)
			{
				this.PhoneNumberStatus = PhoneNumberStatusCode.None;
			}
			else if(inTBLUser.PhoneNumberStatus == BCL.DB.PhoneNumberStatusCode.Confirming)
			{
				this.PhoneNumberStatus = PhoneNumberStatusCode.Confirming;
			}
			else if(inTBLUser.PhoneNumberStatus == BCL.DB.PhoneNumberStatusCode.Ready)
			{
				this.PhoneNumberStatus = PhoneNumberStatusCode.Ready;
			}
			else
			{
				this.PhoneNumberStatus = PhoneNumberStatusCode.Reject;
			}

			this.PhoneIncidentID = inTBLUser.PhoneIncidentID;
			// The row holds the timeout in seconds, so CallTimeout is a count of seconds too.
			this.CallTimeout = inTBLUser.CallTimeoutSeconds;
		}

		public override string GetJsonString()
		{
			return JsonPhoneNumber.GetJsonString(this);
		}

		[DataMemberAttribute()]
		public string PhoneNumber { get; set; }

		/// <summary>
		/// A method, not a data member, so it is no part of the JSON; it returns PhoneNumber
		/// unchanged.
		/// </summary>
		public string EditPhoneNumber()
		{
			return this.PhoneNumber;
		}

		[DataMemberAttribute()]
		public PhoneNumberStatusCode PhoneNumberStatus { get; set; }

		[DataMemberAttribute()]
		public string PhoneIncidentID { get; set; }

		[DataMemberAttribute()]
		public int CallTimeout { get; set; }
	}

	[DataContractAttribute()]
	public class JsonUser_ResetPassword : JsonBase
	{
		/// <summary>
		/// After the password check, a missing ResetTwoFactorAuth becomes false, so a returned
		/// object holds a definite value.
		/// </summary>
		public static JsonUser_ResetPassword GetObject(string inJsonString)
		{
			var theSerializer = new DataContractJsonSerializer(typeof(JsonUser_ResetPassword));
			var theMemoryStream = new MemoryStream(Encoding.Unicode.GetBytes(inJsonString));

			var theUser_ResetPassword = (JsonUser_ResetPassword)theSerializer.ReadObject(theMemoryStream);

			theUser_ResetPassword.UserPassword = JsonCommon.CheckUserPassword(theUser_ResetPassword.UserPassword);

			if(theUser_ResetPassword.ResetTwoFactorAuth == null)
			{
				theUser_ResetPassword.ResetTwoFactorAuth = false;
			}

			return theUser_ResetPassword;
		}

		public static string GetJsonString(JsonUser_ResetPassword inJsonUser_ResetPassword)
		{
			var theSerializer = new DataContractJsonSerializer(typeof(JsonUser_ResetPassword));
			var theMemoryStream = new MemoryStream();

			theSerializer.WriteObject(theMemoryStream, inJsonUser_ResetPassword);
			theMemoryStream.Position = 0;

			return new StreamReader(theMemoryStream).ReadToEnd();
		}

		/// <summary>
		/// As in JsonUser_Insert, the generated password exists only on objects made in code, since
		/// reading JSON does not run this constructor.
		/// </summary>
		public JsonUser_ResetPassword()
		: base()
		{
			this.UserPassword = Bridge.Common.GenerateMethod.GeneratePassword();
		}

		public override string GetJsonString()
		{
			return JsonUser_ResetPassword.GetJsonString(this);
		}

		[DataMemberAttribute()]
		public string UserPassword { get; set; }

		[DataMemberAttribute()]
		public bool? ResetTwoFactorAuth { get; set; }
	}
}
