using System;
using lorrevia.com.Bridge.Common;
using lorrevia.com.UCS.Central;
using Xunit;

namespace lorrevia.com.UCS.Json.Tests
{
    /// <summary>
    /// The public checks of JsonCommon, with the shipped settings (UCS.ini), message
    /// resources (MessageResource.txt) and an owner database made from the shipped schema.
    /// A refusal message that ends in ':' is followed by the rejected input; any other is the
    /// whole message, so a secret value is shown to be left out.
    /// </summary>
    public class CheckTests
    {
        /// <summary>
        /// Runs the named text check of JsonCommon.
        /// </summary>
        private static string doCheckText(string inCheck, string inValue)
        {
            switch (inCheck)
            {
                case "NodeCD": return JsonCommon.CheckNodeCD(inValue);
                case "NodeName": return JsonCommon.CheckNodeName(inValue);
                case "Phone": return JsonCommon.CheckPhoneNumber(inValue);
                case "MessageCD": return JsonCommon.CheckMessageCustomize_MessageCD(inValue);
                case "Subject": return JsonCommon.CheckMessageCustomize_Subject(inValue);
                case "Body": return JsonCommon.CheckMessageCustomize_Body(inValue);
                case "AWSCertificateName": return JsonCommon.CheckAWSCertificateName(inValue);
                case "AWSAccessKey": return JsonCommon.CheckAWSAccessKey(inValue);
                case "AWSSecretAccessKey": return JsonCommon.CheckAWSSecretAccessKey(inValue);
                case "AWSCredentialPassword": return JsonCommon.CheckAWSCredentialPassword(inValue);
                case "AzureDisplayName": return JsonCommon.CheckAzureDisplayName(inValue);
                case "AzureApplicationID": return JsonCommon.CheckAzureApplicationID(inValue);
                case "AzureDirectoryID": return JsonCommon.CheckAzureDirectoryID(inValue);
                case "AzureClientSecret": return JsonCommon.CheckAzureClientSecret(inValue);
                case "AzureCredentialPassword": return JsonCommon.CheckAzureCredentialPassword(inValue);
                case "HookName": return JsonCommon.CheckHookName(inValue);
                case "OwnerCD_Manual": return JsonCommon.CheckOwnerCD(inValue, false);
                case "OwnerCD_All": return JsonCommon.CheckOwnerCD(inValue, true);
                case "StartDate_AppOwner": return JsonCommon.CheckStartDate_AppOwner(inValue).SaveLocalDate;
            }
            throw new ArgumentException(inCheck);
        }

        /// <summary>
        /// inValue followed by inPad 'a's, so long values need not be written out.
        /// </summary>
        private static void doAssertRefused(string inCheck, string inValue, int inPad, string inMessage)
        {
            string tValue = (inPad == 0 ? inValue : inValue + new string('a', inPad));
            JsonCheckException tException = Assert.Throws<JsonCheckException>(() => doCheckText(inCheck, tValue));
            Assert.Equal(inMessage.EndsWith(":") == true ? inMessage + tValue : inMessage, tException.Message);
        }

        // Node settings checks.

        [Fact]
        public void NodeSettings_ValidValuesPass()
        {
            TBLOwner tOwner = new TBLOwner { OwnerCD = "ACME01" };
            Assert.Equal("web-01.prod_a", JsonCommon.CheckNodeCD(" Web-01.Prod_A "));
            Assert.Equal("Web server", JsonCommon.CheckNodeName(" Web server "));
            Assert.Equal(NodeTypeCode.SQLAzure, JsonCommon.CheckNodeType(NodeTypeCode.SQLAzure));
            Assert.Equal(CloudTypeCode.AzurePaaS, JsonCommon.CheckCloudType(NodeTypeCode.Windows, CloudTypeCode.AzurePaaS));
            Assert.Equal(CloudSubTypeCode.None, JsonCommon.CheckCloudSubType(NodeTypeCode.Windows, CloudTypeCode.AzurePaaS, CloudSubTypeCode.None));
            Assert.Equal(CloudSubTypeCode.OnPremises, JsonCommon.CheckCloudSubType(NodeTypeCode.Linux, CloudTypeCode.None, CloudSubTypeCode.OnPremises));
            Assert.Equal(InstanceTypeCode.Multi, JsonCommon.CheckInstanceType(NodeTypeCode.Windows, CloudTypeCode.AzurePaaS, InstanceTypeCode.Multi));
            Assert.True(JsonCommon.CheckUseHeartBeatWatch(NodeTypeCode.Linux, CloudTypeCode.None, true));
            Assert.False(JsonCommon.CheckUseHeartBeatWatch(NodeTypeCode.NetworkDevice, CloudTypeCode.None, false));
            // ACME01's own minimum is 5; other owners take DEFAULT's 15.
            Assert.Equal(5, JsonCommon.CheckHeartBeatWatchTimeout(tOwner, NodeTypeCode.Linux, CloudTypeCode.None, true, 5));
            Assert.Equal(15, JsonCommon.CheckHeartBeatWatchTimeout(new TBLOwner { OwnerCD = "OTHER01" }, NodeTypeCode.Windows, CloudTypeCode.None, true, 15));
            Assert.Equal(1440, JsonCommon.CheckHeartBeatWatchTimeout(tOwner, NodeTypeCode.Windows, CloudTypeCode.None, true, 1440));
            Assert.Equal(0, JsonCommon.CheckHeartBeatWatchTimeout(tOwner, NodeTypeCode.NetworkDevice, CloudTypeCode.None, false, 0));
            Assert.True(JsonCommon.CheckUseHeartBeatRepeat(NodeTypeCode.Windows, CloudTypeCode.None, true, true));
            Assert.False(JsonCommon.CheckUseHeartBeatRepeat(NodeTypeCode.Windows, CloudTypeCode.None, true, false));
            Assert.Equal(15, JsonCommon.CheckHeartBeatRepeatTimeout(NodeTypeCode.Linux, CloudTypeCode.None, true, 15));
            Assert.Equal(0, JsonCommon.CheckHeartBeatRepeatTimeout(NodeTypeCode.SQLAzure, CloudTypeCode.None, false, 0));
            Assert.Equal(Common.SystemMessageVersionCode.Version2, JsonCommon.CheckSystemMessageVersion(Common.SystemMessageVersionCode.Version2));
            JsonCommon.CheckKickerPlan(true, KickerPlanCode.Premium);
            JsonCommon.CheckKickerPlan(false, null);
        }

        [Theory]
        [InlineData("NodeCD", "", 0, "Invalid NodeCD(Empty):")]
        [InlineData("NodeCD", "", 51, "Invalid NodeCD(Length):")]
        [InlineData("NodeCD", "-web", 0, "Invalid NodeCD(Format):")]
        [InlineData("NodeName", "   ", 0, "Invalid NodeName(Empty):")]
        [InlineData("NodeName", "", 101, "Invalid NodeName(Length):")]
        [InlineData("NodeName", "web\tserver", 0, "Invalid NodeName(Format):")]
        public void NodeText_Refused(string inCheck, string inValue, int inPad, string inMessage)
        {
            doAssertRefused(inCheck, inValue, inPad, inMessage);
        }

        [Theory]
        [InlineData("NodeType", 0, 0, 4, "Invalid NodeType(Not Define):4")]
        [InlineData("CloudType", 0, 0, 4, "Invalid CloudType(Not Define):4")]
        [InlineData("CloudType", 2, 0, 2, "Invalid CloudType(Not Allowed):2")]
        [InlineData("CloudType", 3, 0, 3, "Invalid CloudType(Not Allowed):3")]
        [InlineData("CloudType", 1, 0, 1, "Invalid CloudType(Not Allowed):1")]
        [InlineData("CloudSubType", 0, 0, 3, "Invalid CloudSubType(Not Define):3")]
        [InlineData("CloudSubType", 2, 0, 1, "Invalid CloudSubType(Not Allowed):1")]
        [InlineData("CloudSubType", 3, 0, 2, "Invalid CloudSubType(Not Allowed):2")]
        [InlineData("CloudSubType", 0, 0, 0, "Invalid CloudSubType(Not Allowed):0")]
        [InlineData("CloudSubType", 1, 3, 1, "Invalid CloudSubType(Not Allowed):1")]
        [InlineData("InstanceType", 0, 0, 2, "Invalid InstanceType(Not Define):2")]
        [InlineData("InstanceType", 2, 0, 1, "Invalid InstanceType(Not Allowed):1")]
        [InlineData("InstanceType", 0, 1, 0, "Invalid InstanceType(Not Allowed):0")]
        [InlineData("SystemMessageVersion", 0, 0, 3, "Invalid SystemMessageVersion:3")]
        public void NodeKinds_Refused(string inCheck, int inNodeType, int inCloudType, int inValue, string inMessage)
        {
            NodeTypeCode tNodeType = (NodeTypeCode)inNodeType;
            CloudTypeCode tCloudType = (CloudTypeCode)inCloudType;
            JsonCheckException tException = Assert.Throws<JsonCheckException>(() =>
            {
                switch (inCheck)
                {
                    case "NodeType": JsonCommon.CheckNodeType((NodeTypeCode)inValue); break;
                    case "CloudType": JsonCommon.CheckCloudType(tNodeType, (CloudTypeCode)inValue); break;
                    case "CloudSubType": JsonCommon.CheckCloudSubType(tNodeType, tCloudType, (CloudSubTypeCode)inValue); break;
                    case "InstanceType": JsonCommon.CheckInstanceType(tNodeType, tCloudType, (InstanceTypeCode)inValue); break;
                    case "SystemMessageVersion": JsonCommon.CheckSystemMessageVersion((Common.SystemMessageVersionCode)inValue); break;
                }
            });
            Assert.Equal(inMessage, tException.Message);
        }

        [Theory]
        [InlineData("Use", "ACME01", 3, true, 0, "Invalid UseHeartBeatWatch(Not Allowed):True")]
        [InlineData("Watch", "ACME01", 0, true, 0, "Invalid HeartBeatWatchTimeout(Required):0")]
        [InlineData("Watch", "ACME01", 0, true, 1445, "Invalid HeartBeatWatchTimeout:1445")]
        [InlineData("Watch", "ACME01", 0, true, 7, "Invalid HeartBeatWatchTimeout:7")]
        [InlineData("Watch", "OTHER01", 1, true, 10, "Invalid HeartBeatWatchTimeout:10")]
        [InlineData("Watch", "ACME01", 2, false, 15, "Invalid HeartBeatWatchTimeout(Not Allowed):15")]
        [InlineData("Repeat", "ACME01", 0, true, 0, "Invalid HeartBeatRepeatTimeout(Required):0")]
        [InlineData("Repeat", "ACME01", 0, true, 10, "Invalid HeartBeatRepeatTimeout:10")]
        [InlineData("Repeat", "ACME01", 1, true, 1445, "Invalid HeartBeatRepeatTimeout:1445")]
        [InlineData("Repeat", "ACME01", 1, true, 17, "Invalid HeartBeatRepeatTimeout:17")]
        [InlineData("Repeat", "ACME01", 3, false, 15, "Invalid HeartBeatRepeatTimeout(Not Allowed):15")]
        public void HeartBeat_Refused(string inCheck, string inOwnerCD, int inNodeType, bool inUse, int inTimeout, string inMessage)
        {
            TBLOwner tOwner = new TBLOwner { OwnerCD = inOwnerCD };
            NodeTypeCode tNodeType = (NodeTypeCode)inNodeType;
            JsonCheckException tException = Assert.Throws<JsonCheckException>(() =>
            {
                switch (inCheck)
                {
                    case "Use": JsonCommon.CheckUseHeartBeatWatch(tNodeType, CloudTypeCode.None, inUse); break;
                    case "Watch": JsonCommon.CheckHeartBeatWatchTimeout(tOwner, tNodeType, CloudTypeCode.None, inUse, inTimeout); break;
                    case "Repeat": JsonCommon.CheckHeartBeatRepeatTimeout(tNodeType, CloudTypeCode.None, inUse, inTimeout); break;
                }
            });
            Assert.Equal(inMessage, tException.Message);
        }

        [Theory]
        [InlineData(true, null, "KickerPlan Not Specified")]
        [InlineData(true, 9, "Invalid KickerPlan : 9")]
        [InlineData(false, 1, "KickerPlan Specified")]
        public void KickerPlan_Refused(bool inUseKicker, int? inKickerPlan, string inMessage)
        {
            JsonCheckException tException = Assert.Throws<JsonCheckException>(() => JsonCommon.CheckKickerPlan(inUseKicker, (KickerPlanCode?)inKickerPlan));
            Assert.Equal(inMessage, tException.Message);
        }

        // Phone settings checks.

        [Fact]
        public void PhoneSettings_ValidValuesPass()
        {
            Assert.Equal("+819012345678", JsonCommon.CheckPhoneNumber("+81 (90) 1234-5678"));
            Assert.Equal("+14155550100", JsonCommon.CheckPhoneNumber("+1 415-555-0100"));
            JsonCommon.CheckCallTimeoutSeconds(10);
            JsonCommon.CheckCallTimeoutSeconds(60);
            Assert.Equal(PhoneNumberActionCode.Delete, JsonCommon.CheckPhoneNumberAction(PhoneNumberActionCode.Delete));
        }

        [Theory]
        [InlineData("Phone", "", 0, "Invalid Phone(Empty):")]
        [InlineData("Phone", "+81 90 1234 5678 90123", 0, "Invalid Phone(Length):")]
        [InlineData("Phone", "090-1234-5678", 0, "Invalid Phone(Format):")]
        [InlineData("Phone", "+44 20 7946 0000", 0, "Invalid Phone(Country Code):")]
        public void PhoneNumber_Refused(string inCheck, string inValue, int inPad, string inMessage)
        {
            doAssertRefused(inCheck, inValue, inPad, inMessage);
        }

        [Theory]
        [InlineData(9, 1, "Invalid CallTimeout(Minimum Error)")]
        [InlineData(61, 1, "Invalid CallTimeout(Maximum Error)")]
        [InlineData(30, 0, "Invalid PhoneNumberAction(Not Define):0")]
        public void PhoneValues_Refused(int inCallTimeoutSeconds, int inPhoneNumberAction, string inMessage)
        {
            JsonCheckException tException = Assert.Throws<JsonCheckException>(() =>
            {
                JsonCommon.CheckCallTimeoutSeconds(inCallTimeoutSeconds);
                JsonCommon.CheckPhoneNumberAction((PhoneNumberActionCode)inPhoneNumberAction);
            });
            Assert.Equal(inMessage, tException.Message);
        }

        // Message customization checks.

        [Fact]
        public void MessageCustomize_ValidValuesPass()
        {
            Assert.Equal("CPU0001", JsonCommon.CheckMessageCustomize_MessageCD(" cpu0001 "));
            Assert.Equal("HR00001", JsonCommon.CheckMessageCustomize_MessageCD("hr00001"));
            Assert.Equal("CPU busy", JsonCommon.CheckMessageCustomize_Subject(" CPU busy "));
            Assert.Equal("line 1\r\nline 2", JsonCommon.CheckMessageCustomize_Body(" line 1\r\nline 2\r\n"));
        }

        [Theory]
        [InlineData("MessageCD", "CPU0009", 0, "Invalid MessageCD(Not Found):")]
        [InlineData("MessageCD", "EX000001", 0, "Invalid MessageCD(Not Allowed MessageType):")]
        [InlineData("MessageCD", " ", 0, "Invalid MessageCD(Empty):")]
        [InlineData("MessageCD", "CPU000001", 0, "Invalid MessageCD(Length):")]
        [InlineData("MessageCD", "CPU-001", 0, "Invalid MessageCD(Format):")]
        [InlineData("MessageCD", "AB12345", 0, "Invalid MessageCD(Format):")]
        [InlineData("Subject", "  ", 0, "Invalid Subject(Empty):")]
        [InlineData("Subject", "", 201, "Invalid Subject(Length):")]
        [InlineData("Subject", "CPU\u0007busy", 0, "Invalid Subject(Format):")]
        [InlineData("Body", "\r\n", 0, "Invalid Body(Empty):")]
        [InlineData("Body", "", 4001, "Invalid Body(Length):")]
        public void MessageCustomize_Refused(string inCheck, string inValue, int inPad, string inMessage)
        {
            doAssertRefused(inCheck, inValue, inPad, inMessage);
        }

        // Cloud credential checks.

        [Fact]
        public void CloudCredentials_ValidValuesPass()
        {
            Assert.Equal("prod cert", JsonCommon.CheckAWSCertificateName(" prod cert "));
            Assert.Equal("AKIAIOSFODNN7EXAMPLE", JsonCommon.CheckAWSAccessKey(" AKIAIOSFODNN7EXAMPLE "));
            Assert.Equal("wJalrXUtnFEMI/K7MDENG/bPxRfiCYEXAMPLEKE+", JsonCommon.CheckAWSSecretAccessKey(" wJalrXUtnFEMI/K7MDENG/bPxRfiCYEXAMPLEKE+ "));
            Assert.Equal("Passw0rd!", JsonCommon.CheckAWSCredentialPassword("Passw0rd!"));
            Assert.Equal("Monitoring app", JsonCommon.CheckAzureDisplayName(" Monitoring app "));
            Assert.Equal("0f8fad5b-d9cb-469f-a165-70867728950e", JsonCommon.CheckAzureApplicationID(" 0F8FAD5B-D9CB-469F-A165-70867728950E "));
            Assert.Equal("7c9e6679-7425-40de-944b-e07fc1f90ae7", JsonCommon.CheckAzureDirectoryID("7C9E6679-7425-40DE-944B-E07FC1F90AE7"));
            Assert.Equal("abc~DEF.123_x", JsonCommon.CheckAzureClientSecret(" abc~DEF.123_x "));
            Assert.Equal("Secr3t-pass", JsonCommon.CheckAzureCredentialPassword("Secr3t-pass"));
        }

        [Theory]
        [InlineData("AWSCertificateName", "prod\ncert", 0, "Invalid CertificateName(Format):")]
        [InlineData("AWSAccessKey", "AKIA12345678901", 0, "Invalid AccessKey(Format):")]
        [InlineData("AWSAccessKey", "", 129, "Invalid AccessKey(Length):")]
        [InlineData("AWSSecretAccessKey", "wJalrXUtnFEMI/K7MDENG/bPxRfiCYEXAMPLEKE", 0, "Invalid SecretAccessKey(Format)")]
        [InlineData("AWSSecretAccessKey", "", 41, "Invalid SecretAccessKey(Length)")]
        [InlineData("AWSCredentialPassword", "password!", 0, "Invalid CredentialPassword(Format)")]
        [InlineData("AWSCredentialPassword", "1", 64, "Invalid CredentialPassword(Length)")]
        [InlineData("AzureDisplayName", "", 101, "Invalid DisplayName(Length):")]
        [InlineData("AzureApplicationID", "0f8fad5bd9cb469fa16570867728950e", 0, "Invalid ApplicationID(Format):")]
        [InlineData("AzureApplicationID", "{0f8fad5b-d9cb-469f-a165-70867728950e}", 0, "Invalid ApplicationID(Length):")]
        [InlineData("AzureDirectoryID", "7c9e6679-7425-40de-944b-e07fc1f90aeg", 0, "Invalid DirectoryID(Format):")]
        [InlineData("AzureClientSecret", "abc DEF", 0, "Invalid ClientSecret(Format)")]
        [InlineData("AzureClientSecret", "", 129, "Invalid ClientSecret(Length)")]
        [InlineData("AzureCredentialPassword", "12345678", 0, "Invalid CredentialPassword(Format)")]
        [InlineData("AzureCredentialPassword", "", 0, "Invalid CredentialPassword(Empty)")]
        public void CloudCredentials_Refused(string inCheck, string inValue, int inPad, string inMessage)
        {
            doAssertRefused(inCheck, inValue, inPad, inMessage);
        }

        // Notification checks.

        [Fact]
        public void Notification_ValidValuesPass()
        {
            Assert.Equal("Slack alerts_1", JsonCommon.CheckHookName(" Slack alerts_1 "));
            Assert.Equal(NotificationTypeCode.Webhook, JsonCommon.CheckNotificationType(NotificationTypeCode.Webhook));
        }

        [Theory]
        [InlineData("", 0, 1, "Invalid HookName:")]
        [InlineData("", 51, 1, "Invalid HookName:")]
        [InlineData("-hook", 0, 1, "Invalid HookName:")]
        [InlineData("hook", 0, 0, "Invalid NotificationType:0")]
        public void Notification_Refused(string inHookName, int inPad, int inNotificationType, string inMessage)
        {
            string tHookName = inHookName + new string('a', inPad);
            JsonCheckException tException = Assert.Throws<JsonCheckException>(() =>
            {
                JsonCommon.CheckHookName(tHookName);
                JsonCommon.CheckNotificationType((NotificationTypeCode)inNotificationType);
            });
            Assert.Equal(inMessage.EndsWith(":") == true ? inMessage + tHookName : inMessage, tException.Message);
        }

        // Other public checks.

        [Fact]
        public void OtherChecks_ValidValuesPass()
        {
            Assert.Equal("ACME-01", JsonCommon.CheckOwnerCD(" acme-01 ", false));
            Assert.Equal("ACME-01", JsonCommon.CheckOwnerCD("acme-01", true));
            Assert.Equal("U000123", JsonCommon.CheckOwnerCD(" u000123 ", true));
            JsonCommon.CheckUserRoleType4General(UserRoleTypeCode.NodeAdmin);
            JsonCommon.CheckUserRoleType4Center(UserRoleTypeCode.Sales);
            Assert.Equal("20270115", JsonCommon.CheckStartDate_AppOwner("20270115").SaveLocalDate);
        }

        [Theory]
        [InlineData("OwnerCD_Manual", "u000123", 0, "Invalid OwnerCD(Reserved):")]
        [InlineData("OwnerCD_Manual", "", 21, "Invalid OwnerCD(Length):")]
        [InlineData("OwnerCD_All", "ab", 0, "Invalid OwnerCD(Format):")]
        [InlineData("OwnerCD_All", null, 0, "Invalid OwnerCD(Empty):")]
        [InlineData("StartDate_AppOwner", "2027011", 0, "Invalid StartDate(Length Error):")]
        [InlineData("StartDate_AppOwner", "20271301", 0, "Invalid StartDate(Parse Error):")]
        public void OtherText_Refused(string inCheck, string inValue, int inPad, string inMessage)
        {
            doAssertRefused(inCheck, inValue, inPad, inMessage);
        }

        [Theory]
        [InlineData(false, UserRoleTypeCode.FullController, "Invalid UserRoleType(Not Allow):FullController")]
        [InlineData(false, (UserRoleTypeCode)9, "Invalid UserRoleType(Not Allow):9")]
        [InlineData(true, UserRoleTypeCode.EnterpriseAdmin, "Invalid UserRoleType(Not Allow):EnterpriseAdmin")]
        public void UserRoleType_Refused(bool inCenter, UserRoleTypeCode inUserRoleType, string inMessage)
        {
            JsonCheckException tException = Assert.Throws<JsonCheckException>(() =>
            {
                if (inCenter == true)
                {
                    JsonCommon.CheckUserRoleType4Center(inUserRoleType);
                }
                else
                {
                    JsonCommon.CheckUserRoleType4General(inUserRoleType);
                }
            });
            Assert.Equal(inMessage, tException.Message);
        }

        [Theory]
        [InlineData(BillingTypeCode.Sales, BCL.DB.BillingTypeCode.Sales)]
        [InlineData(BillingTypeCode.Online, BCL.DB.BillingTypeCode.Online)]
        [InlineData(BillingTypeCode.Internal, BCL.DB.BillingTypeCode.Internal)]
        [InlineData(BillingTypeCode.Admin, BCL.DB.BillingTypeCode.Admin)]
        public void BillingType_MapsBothWays(BillingTypeCode inJson, BCL.DB.BillingTypeCode inDB)
        {
            Assert.Equal(inDB, JsonCommon.GetBillingType_Json2DB(inJson));
            Assert.Equal(inJson, JsonCommon.GetBillingType_DB2Json(inDB));
        }

        [Fact]
        public void BillingType_UndefinedNumberFallsBackToAdmin()
        {
            Assert.Equal(BCL.DB.BillingTypeCode.Admin, JsonCommon.GetBillingType_Json2DB((BillingTypeCode)0));
            Assert.Equal(BillingTypeCode.Admin, JsonCommon.GetBillingType_DB2Json((BCL.DB.BillingTypeCode)9));
        }

        [Theory]
        [InlineData(BillingTypeCode.Online, true, "T")]
        [InlineData(BillingTypeCode.Online, false, "U")]
        [InlineData(BillingTypeCode.Sales, true, "S")]
        public void OwnerCD_AutoPrefix(BillingTypeCode inBillingType, bool inNoCharge, string inPrefix)
        {
            INICentralValues tINICentralValues = INICentralValues.INIInstance;
            INIBillingAttribute tINIBillingAttribute = (inBillingType == BillingTypeCode.Online ? tINICentralValues.Owner_BillingAttribute_Online : tINICentralValues.Owner_BillingAttribute_Sales);
            Assert.Equal(inPrefix, JsonCommon.GetOwnerCD_AutoPrefix(inBillingType, inNoCharge, tINIBillingAttribute.AutoCD_Prefix, tINIBillingAttribute.AutoCD_Prefix_Trial));
        }

        // A count from the owner database.

        [Fact]
        public void GetCount_CountsRowsAndNoneIsZero()
        {
            using (OwnerDatabase tDB = new OwnerDatabase())
            {
                tDB.AddMessage("n1", ConsoleStatusTypeCode.Unconfirm);
                tDB.AddMessage("n2", ConsoleStatusTypeCode.Unconfirm);
                tDB.AddMessage("n1", ConsoleStatusTypeCode.Confirm);
                Assert.Equal(2, JsonCommon.GetCount(tDB.Connection, "select count(*) from C01T where C01002 = 1000"));
                Assert.Equal(0, JsonCommon.GetCount(tDB.Connection, "select C01002 from C01T where C01001 = 'none'"));
            }
        }

        // The patterns end at the end of the value, not before a final line feed: these two checks
        // do not trim, so a trailing "\n" must be refused.
        [Theory]
        [InlineData("Phone", "+819012345678\n", 0, "Invalid Phone(Format):")]
        [InlineData("AWSCredentialPassword", "Passw0rd!\n", 0, "Invalid CredentialPassword(Format)")]
        public void TrailingLineFeed_Refused(string inCheck, string inValue, int inPad, string inMessage)
        {
            doAssertRefused(inCheck, inValue, inPad, inMessage);
        }
    }
}
