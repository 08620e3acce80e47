/*
 * Checks the static GetObject parsers of the JSON request types against the settings held in
 * INICentralValues.INIInstance. Each test builds a request body from a base field table plus
 * overrides through doJson. It then either compares the normalized values on the returned object
 * or expects a JsonCheckException whose message starts with the given text. Tests that switch
 * central settings edit the shared instance in place and set the values back in finally blocks, so
 * a failing assertion cannot leak a changed setting into later tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using lorrevia.com.Bridge.Common;
using lorrevia.com.UCS.Central;
using Xunit;
using Kind = lorrevia.com.UCS.Central.AllowSalesNodeTypeCode;

namespace lorrevia.com.UCS.Json.Tests
{
    /// <summary>GetObject of the requests, on JSON as callers send it, with the shipped settings.</summary>
    public class RequestTests
    {
        /// <summary>An Online trial owner (no charge) with an auto code to be handed out.</summary>
        private static readonly string[] c_Insert = {
            "OwnerCD", "''", "OwnerName", "' Acme Corp '", "BillingType", "2", "NoCharge", "true",
            "DepartmentCD", "' dep-1 '", "OwnerAttributeCD", "' enterprise '", "WebGateRouteCD", "'jp01'",
            "StartDate", "'20270115'", "UserCD", "' Admin.1 '", "UserName", "' Taro '",
            "UserMailAddr", "'Taro@Example.COM'", "UserEnable", "true", "UserRemarks", "'  '",
            "UserAllowWebLogin", "true", "UserAllowAPI", "true", "UserReceiveCenterNotification", "true",
            "UserPassword", "'abc12345'" };

        /// <summary>A charged Sales owner.</summary>
        private static readonly string[] c_Update = {
            "OwnerName", "' Acme '", "BillingType", "1", "NoCharge", "false", "BillingCD", "' b-1 '",
            "DepartmentCD", "' dep_1 '", "OwnerAttributeCD", "'basic'" };

        /// <summary>
        /// A const string, so it can appear in InlineData attributes. doJson writes it unquoted,
        /// which makes it a nested JSON object once the single quotes become double quotes.
        /// </summary>
        private const string c_Person = "{'DepartmentName':' Ops ','PersonName':' Hanako ','MailAddr':' Hanako@Sub.Example.com '}";

        /// <summary>c_Update made a charged Internal owner, with both cost persons.</summary>
        private static readonly string[] c_Internal = {
            "BillingType", "3", "BillingCD", "''", "DepartmentCD", "''",
            "CostPerson_Manager", c_Person, "CostPerson_Operator", c_Person };

        /// <summary>
        /// A role 4 user with two allowed owner codes in mixed case and with spaces.
        /// NewUserIsNormalized expects them back trimmed, upper-cased and ordered as ALPHA1,
        /// BETA01.
        /// </summary>
        private static readonly string[] c_User = {
            "UserCD", "' Op.1 '", "UserName", "' Operator '", "UserRoleType", "4", "MailAddr", "'Op@Example.com'",
            "Enable", "true", "UserRemarks", "''", "AllowOwnerCDs", "[' beta01 ','Alpha1']",
            "AllowWebLogin", "true", "AllowAPI", "true", "ReceiveCenterNotification", "false",
            "UserPassword", "'abc12345'" };

        /// <summary>
        /// The sent EndpointNumber of 20 differs from the sum of the per-kind limits (5 + 10 + 0 =
        /// 15). That difference lets the tests tell whether the total is taken as sent or
        /// recomputed.
        /// </summary>
        private static readonly string[] c_Cost = {
            "LimitDays", "31", "EndpointNumber", "20", "AllowAPIWatch", "true", "AllowAgentResource", "true",
            "AllowAgentProcess", "false", "AllowAgentLog", "true", "PingWatchMaxNumber", "5",
            "HttpWatchMaxNumber", "10", "TCPPortWatchMaxNumber", "0", "AllowPhoneCall", "false" };

        /// <summary>JSON of key and raw value pairs ('' for ""), later pairs over earlier; a null value leaves the key out.</summary>
        private static string doJson(string[] inBase, params string[][] inOverrides)
        {
            // Each array must hold key, value pairs at even and odd positions; the loop steps by
            // two and reads i + 1.
            List<KeyValuePair<string, string>> tFields = new List<KeyValuePair<string, string>>();
            // The base goes first and the override arrays follow in order, so a key set in a later
            // array wins.
            foreach (string[] tPairs in new[] { inBase }.Concat(inOverrides))
            {
                for (int i = 0; i < tPairs.Length; i += 2)
                {
                    // The key is removed before its value is checked, so a null value deletes the
                    // key from the base. A re-added key moves to the end of the object. For
                    // example, overriding BillingType with "3" drops the base entry and appends
                    // "BillingType":3 last.
                    tFields.RemoveAll(tField => tField.Key == tPairs[i]);
                    if (tPairs[i + 1] != null)
                    {
                        tFields.Add(new KeyValuePair<string, string>(tPairs[i], tPairs[i + 1]));
                    }
                }
            }
            // Values are written raw, so string values must carry their own quotes: "' Acme '"
            // becomes " Acme ". Every single quote is turned into a double quote, including any
            // inside a value.
            return ("{" + string.Join(",", tFields.Select(tField => "'" + tField.Key + "':" + tField.Value)) + "}").Replace('\'', '"');
        }

        /// <summary>
        /// The single flat pair array reaches doJson's params string[][] as one override. The
        /// central values and billing attribute that GetObject returns are discarded.
        /// </summary>
        private static JsonPrimaryOwner_Insert doInsert(params string[] inOverrides)
        {
            INICentralValues tCentral;
            INIBillingAttribute tBilling;
            return JsonPrimaryOwner_Insert.GetObject(doJson(c_Insert, inOverrides), out tCentral, out tBilling);
        }

        /// <summary>
        /// Takes several pair arrays, so a test can stack c_Internal under its own case overrides.
        /// </summary>
        private static JsonPrimaryOwner_Update doUpdate(params string[][] inOverrides)
        {
            return JsonPrimaryOwner_Update.GetObject(doJson(c_Update, inOverrides));
        }

        private static void doThrows(string inMessage, Action inAction)
        {
            // Assert.Throws matches the exact type JsonCheckException, not a derived one.
            JsonCheckException tException = Assert.Throws<JsonCheckException>(inAction);
            // Only the message prefix is compared, so expected texts such as "Invalid
            // UserPassword(Format" can stop before the rest of the message.
            Assert.StartsWith(inMessage, tException.Message);
        }

        // Owner registration

        [Fact]
        public void OwnerRegistrationIsNormalizedWithItsTrialEnd()
        {
            INICentralValues tCentral;
            INIBillingAttribute tBilling;
            JsonPrimaryOwner_Insert tIns = JsonPrimaryOwner_Insert.GetObject(doJson(c_Insert), out tCentral, out tBilling);

            // The base uses BillingType 2, so the billing attribute handed back must be the very
            // Online instance held by the central values.
            Assert.Same(tCentral.Owner_BillingAttribute_Online, tBilling);
            // Names are trimmed, codes are upper-cased, and the user code and mail address are
            // lower-cased. Whitespace-only remarks become empty. An empty OwnerCD stays empty at
            // this stage.
            Assert.Equal(new[] { "", "Acme Corp", "", "DEP-1", "ENTERPRISE", "JP01", "admin.1", "Taro", "taro@example.com", "" },
                new[] { tIns.OwnerCD, tIns.OwnerName, tIns.BillingCD, tIns.DepartmentCD, tIns.OwnerAttributeCD, tIns.WebGateRouteCD,
                    tIns.UserCD, tIns.UserName, tIns.UserMailAddr, tIns.UserRemarks });
            // The start date string is read as local midnight and kept in UTC, so the expected
            // value applies the same conversion on whatever time zone the machine uses.
            DateTime tStart = new DateTime(2027, 1, 15, 0, 0, 0, DateTimeKind.Local).ToUniversalTime();
            Assert.Equal(tStart, tIns.StartTime.DateTime);
            // TrialDays=30: the last millisecond of the 30th day after.
            Assert.Equal(tStart.AddDays(30 + 1).AddMilliseconds(-1), tIns.EndTime.DateTime);
        }

        [Fact]
        public void OwnerRegistrationWithoutPasswordGetsOneAndADisabledUserIsWritten()
        {
            // A null value removes UserPassword from the JSON entirely, and the user is sent
            // disabled.
            JsonPrimaryOwner_Insert tIns = doInsert("UserPassword", null, "UserEnable", "false");

            // The generated password must pass CheckUserPassword, which here returns it unchanged.
            Assert.Equal(tIns.UserPassword, JsonCommon.CheckUserPassword(tIns.UserPassword));
            // The serialized form still carries UserEnable as false rather than dropping it.
            Assert.Contains("\"UserEnable\":false", tIns.GetJsonString());
        }

        /// <summary>
        /// inDays is the expected trial length, and -1 means the end is MaxDateTime. The rows cover
        /// a Sales owner (60 days), an Internal owner with its required cost persons, and a charged
        /// Online owner with a billing code and a start on day 01.
        /// </summary>
        [Theory]
        [InlineData(60, "BillingType", "1")]
        [InlineData(-1, "BillingType", "3", "DepartmentCD", "''", "CostPerson_Manager", c_Person, "CostPerson_Operator", c_Person)]
        [InlineData(-1, "NoCharge", "false", "BillingCD", "'b-1'", "StartDate", "'20270101'")]
        public void TrialEndFollowsTheTrialDaysOfTheBillingType(int inDays, params string[] inOverrides)
        {
            JsonPrimaryOwner_Insert tIns = doInsert(inOverrides);

            // The end is the last millisecond of day inDays after the start. For 60 days that is
            // start + 61 days − 1 ms.
            DateTime tExpected = (inDays == -1 ? UTCDateTime.MaxDateTime.DateTime : tIns.StartTime.DateTime.AddDays(inDays + 1).AddMilliseconds(-1));
            Assert.Equal(tExpected, tIns.EndTime.DateTime);
        }

        /// <summary>
        /// Each row breaks one base field. A null DepartmentCD removes the key and reports it
        /// empty. The StartDate rows send seven characters and then a month of 13. The "Not 1st"
        /// row switches to a charged Sales owner but keeps the base start date, while the charged
        /// row in the theory above passes with a day-01 start.
        /// </summary>
        [Theory]
        [InlineData("Invalid OwnerName(Empty)", "OwnerName", "' '")]
        [InlineData("Invalid BillingType(Not Define)", "BillingType", "9")]
        [InlineData("Invalid BillingType(Charge Not Allowed)", "BillingType", "4", "NoCharge", "false")]
        [InlineData("Invalid StartDate(Length Error)", "StartDate", "'2027011'")]
        [InlineData("Invalid StartDate(Parse Error)", "StartDate", "'20271301'")]
        [InlineData("Invalid StartDate(Not 1st)", "BillingType", "1", "NoCharge", "false", "BillingCD", "'B1'")]
        [InlineData("Invalid BillingCD(Not Empty)", "BillingCD", "'B1'")]
        [InlineData("Invalid DepartmentCD(Empty)", "DepartmentCD", null)]
        [InlineData("Invalid OwnerAttributeCD(Not Found)", "OwnerAttributeCD", "'gold'")]
        [InlineData("Not Found WebGateRouteCD", "WebGateRouteCD", "'eu01'")]
        [InlineData("Invalid UserCD(Format)", "UserCD", "'a'")]
        [InlineData("Invalid MailAddr", "UserMailAddr", "'taro'")]
        [InlineData("Invalid UserPassword(Format", "UserPassword", "'abcdefgh'")]
        [InlineData("Invalid CostPerson(Specified)", "CostPerson_Manager", c_Person)]
        public void OwnerRegistrationRefusesABadField(string inMessage, params string[] inOverrides)
        {
            doThrows(inMessage, () => doInsert(inOverrides));
        }

        /// <summary>
        /// A trial owner accepts a lower-case auto-form code and upper-cases it. Sales and charged
        /// Online owners take their own leading letters, and each of these types refuses the
        /// other's letter. A non-auto code such as ROOT-01 passes for type 4, while type 4 refuses
        /// both an empty code and an auto-form code.
        /// </summary>
        [Theory]
        [InlineData("T000123", "OwnerCD", "' t000123 '")]
        [InlineData("S000001", "OwnerCD", "'s000001'", "BillingType", "1")]
        [InlineData("U000001", "OwnerCD", "'U000001'", "NoCharge", "false", "BillingCD", "'B1'", "StartDate", "'20270101'")]
        [InlineData("ROOT-01", "OwnerCD", "'root-01'", "BillingType", "4", "DepartmentCD", "''")]
        [InlineData("Invalid OwnerCD(Prefix Error)", "OwnerCD", "'U000123'")]
        [InlineData("Invalid OwnerCD(Prefix Error)", "OwnerCD", "'T000123'", "NoCharge", "false", "BillingCD", "'B1'", "StartDate", "'20270101'")]
        [InlineData("Invalid OwnerCD(Format)", "OwnerCD", "'ACME01'")]
        [InlineData("Invalid OwnerCD(Empty/Not Allowed)", "BillingType", "4", "DepartmentCD", "''")]
        [InlineData("Invalid OwnerCD(Reserved)", "OwnerCD", "'A000001'", "BillingType", "4", "DepartmentCD", "''")]
        public void OwnerCodeFollowsTheAutoCodeRules(string inExpected, params string[] inOverrides)
        {
            // For the failure rows, the expected value doubles as the message prefix.
            if (inExpected.StartsWith("Invalid") == true)
            {
                doThrows(inExpected, () => doInsert(inOverrides));
            }
            else
            {
                Assert.Equal(inExpected, doInsert(inOverrides).OwnerCD);
            }
        }

        [Fact]
        public void AdminOwnerNeedsACodeEvenWhenAutoCodesAreAllowed()
        {
            // The setting object is shared by every test, so it is changed in place and set back
            // to false in finally.
            INIBillingAttribute tAdmin = INICentralValues.INIInstance.Owner_BillingAttribute_Admin;
            tAdmin.AllowAutoCD = true;
            try
            {
                // This message differs from the "Empty/Not Allowed" text the type 4 row above
                // gives without the switch. Turning AllowAutoCD on for the admin attribute still
                // does not let its code be empty.
                doThrows("Invalid OwnerCD(Empty/Billing Type Not Allowed", () => doInsert("BillingType", "4", "DepartmentCD", "''"));
            }
            finally
            {
                tAdmin.AllowAutoCD = false;
            }
        }

        [Theory]
        [InlineData(2)]
        [InlineData(3)]
        public void BillingTypeIsRefusedWhenItsCentralSwitchIsOff(int inBillingType)
        {
            INICentralValues tCentral = INICentralValues.INIInstance;
            // Only the switch of the type under test goes off. For inBillingType 3, Online stays
            // true and Internal becomes false.
            tCentral.Owner_AllowBillingOnline = (inBillingType != 2);
            tCentral.Owner_AllowBillingInternal = (inBillingType != 3);
            try
            {
                doThrows("Invalid BillingType(Not Allowed)", () => doInsert("BillingType", inBillingType.ToString()));
            }
            finally
            {
                // Both switches are restored to true, whichever one was turned off.
                tCentral.Owner_AllowBillingOnline = true;
                tCentral.Owner_AllowBillingInternal = true;
            }
        }

        // Owner update

        [Fact]
        public void OwnerUpdateIsNormalized()
        {
            // The base update is a charged Sales owner. Its name is trimmed and its codes are
            // upper-cased with the dash and underscore kept.
            JsonPrimaryOwner_Update tUpdate = JsonPrimaryOwner_Update.GetObject(doJson(c_Update));

            Assert.Equal(BillingTypeCode.Sales, tUpdate.BillingType);
            Assert.Equal(new[] { "Acme", "B-1", "DEP_1", "BASIC" }, new[] { tUpdate.OwnerName, tUpdate.BillingCD, tUpdate.DepartmentCD, tUpdate.OwnerAttributeCD });
        }

        /// <summary>
        /// BillingCD has to be empty for Internal and no-charge owners and present for the charged
        /// Sales base. It refuses the underscore that DepartmentCD accepts. DepartmentCD is
        /// required for Sales, and it must be empty for Internal owners and for a no-charge type 4
        /// owner. The last of those rows keeps the base dep_1.
        /// </summary>
        [Theory]
        [InlineData("Invalid BillingCD(Not Empty)", "BillingType", "3")]
        [InlineData("Invalid BillingCD(Not Empty)", "NoCharge", "true")]
        [InlineData("Invalid BillingCD(Empty)", "BillingCD", "''")]
        [InlineData("Invalid BillingCD(Format)", "BillingCD", "'b_1'")]
        [InlineData("Invalid DepartmentCD(Empty)", "DepartmentCD", "''")]
        [InlineData("Invalid DepartmentCD(Not Empty)", "BillingType", "3", "BillingCD", "''")]
        [InlineData("Invalid DepartmentCD(Not Empty)", "BillingType", "4", "NoCharge", "true", "BillingCD", "''")]
        [InlineData("Invalid DepartmentCD(Format)", "DepartmentCD", "'dep 1'")]
        public void OwnerUpdateRefusesBillingAndDepartmentCodes(string inMessage, params string[] inOverrides)
        {
            doThrows(inMessage, () => doUpdate(inOverrides));
        }

        [Fact]
        public void InternalOwnerCostPersonsAndCostMoveAreNormalized()
        {
            // c_Internal empties both codes and adds the two cost persons. The CostMove values
            // carry padding spaces.
            JsonPrimaryOwner_Update tUpdate = JsonPrimaryOwner_Update.GetObject(doJson(c_Update, c_Internal,
                new[] { "CostMove", "{'DepartmentName':' Finance ','DestinationNumber':' 0042 ','CostCenterNumber':'123 '}" }));

            JsonCostPerson tPerson = tUpdate.CostPerson_Operator;
            JsonCostMove tMove = tUpdate.CostMove;
            // Fields are trimmed and the mail address is lower-cased. The leading zeros of 0042
            // survive because the number travels as a string.
            Assert.Equal(new[] { "Ops", "Hanako", "hanako@sub.example.com", "Finance", "0042", "123" },
                new[] { tPerson.DepartmentName, tPerson.PersonName, tUpdate.CostPerson_Manager.MailAddr, tMove.DepartmentName, tMove.DestinationNumber, tMove.CostCenterNumber });
        }

        /// <summary>
        /// Each row is applied on top of c_Update and c_Internal. The Specified row turns the owner
        /// back into a charged Sales owner while the cost persons remain. A CostMove with a
        /// department needs a cost center and the reverse, while DestinationNumber may be left out.
        /// A department with Disable true, or a cost center on a no-charge owner, is refused.
        /// </summary>
        [Theory]
        [InlineData("Invalid CostPerson(Not Specified)", "CostPerson_Operator", null)]
        [InlineData("Invalid CostPerson/DepartmentName", "CostPerson_Manager", "{'PersonName':'A','MailAddr':'a@example.com'}")]
        [InlineData("Invalid CostPerson/PersonName", "CostPerson_Manager", "{'DepartmentName':'D','PersonName':' ','MailAddr':'a@example.com'}")]
        [InlineData("Invalid CostPerson/MailAddr", "CostPerson_Operator", "{'DepartmentName':'D','PersonName':'A','MailAddr':'a@example.org'}")]
        [InlineData("Invalid CostPerson(Specified)", "BillingType", "1", "BillingCD", "'B1'", "DepartmentCD", "'D1'")]
        [InlineData("CostMove_Department Not Specified", "CostMove", "{'CostCenterNumber':'1'}")]
        [InlineData("CostMove_CostCenterNumber Not Specified", "CostMove", "{'DepartmentName':'F'}")]
        [InlineData("Invalid CostMove_Department", "CostMove", "{'DepartmentName':'F\\u0001','DestinationNumber':'1','CostCenterNumber':'1'}")]
        [InlineData("Invalid CostMove_DestinationNumber", "CostMove", "{'DepartmentName':'F','DestinationNumber':'x','CostCenterNumber':'1'}")]
        [InlineData("Invalid CostMove_CostCenterNumber", "CostMove", "{'DepartmentName':'F','CostCenterNumber':'1a'}")]
        [InlineData("CostMove_Department Specified", "CostMove", "{'DepartmentName':'F','Disable':true}")]
        [InlineData("CostMove_CostCenterNumber Specified", "NoCharge", "true", "CostMove", "{'CostCenterNumber':'1'}")]
        public void InternalOwnerCostRulesRefuse(string inMessage, params string[] inOverrides)
        {
            doThrows(inMessage, () => doUpdate(c_Internal, inOverrides));
        }

        [Fact]
        public void UpdateRulesFollowTheCentralSwitches()
        {
            INICentralValues tCentral = INICentralValues.INIInstance;
            // All three switches go off together and are restored to true in finally.
            tCentral.Owner_AllowCostMove = false;
            tCentral.Use_App_DepartmentControl = false;
            tCentral.Owner_AllowCostPerson = false;
            try
            {
                // An Internal owner then needs its own billing code, and no cost person.
                string[] tInternal = { "BillingType", "3", "BillingCD", "' b-2 '", "DepartmentCD", "''" };
                // With the switches off, an Internal owner takes a billing code, normalized here
                // to B-2.
                Assert.Equal("B-2", doUpdate(tInternal).BillingCD);
                // A Sales owner now needs no department code.
                Assert.Equal(string.Empty, doUpdate(new[] { "DepartmentCD", "''" }).DepartmentCD);
                // The base dep_1 itself is now refused.
                doThrows("Invalid DepartmentCD(Not Empty)", () => doUpdate());
                doThrows("Invalid CostPerson(Specified)", () => doUpdate(tInternal, new[] { "CostPerson_Manager", c_Person }));
                doThrows("CostMove_Department Specified", () => doUpdate(tInternal, new[] { "CostMove", "{'DepartmentName':'F'}" }));
            }
            finally
            {
                tCentral.Owner_AllowCostMove = true;
                tCentral.Use_App_DepartmentControl = true;
                tCentral.Owner_AllowCostPerson = true;
            }
        }

        // New user

        [Theory]
        [InlineData(null, false)]
        [InlineData("true", true)]
        public void NewUserIsNormalized(string inFlag, bool inExpected)
        {
            // A null inFlag removes all five keys, while "true" sends them all on. c_User's web
            // login and API access supply the prerequisites that the refusal rows show these flags
            // need.
            JsonUser_Insert tUser = JsonUser_Insert.GetObject(doJson(c_User, new[] { "AllowDTSUpload", inFlag, "AllowDTSDownload", inFlag,
                "ForceTwoFactorAuth", inFlag, "AllowViewBillingInfo", inFlag, "ReceiveMailNotification", inFlag }), false);

            Assert.Equal(new[] { "op.1", "Operator", "op@example.com" }, new[] { tUser.UserCD, tUser.UserName, tUser.MailAddr });
            Assert.Equal(new[] { "ALPHA1", "BETA01" }, tUser.AllowOwnerCDs);
            // Flags left out become false; flags sent with their prerequisites are kept.
            Assert.Equal(Enumerable.Repeat<bool?>(inExpected, 5),
                new[] { tUser.AllowDTSUpload, tUser.AllowDTSDownload, tUser.ForceTwoFactorAuth, tUser.AllowViewBillingInfo, tUser.ReceiveMailNotification });
        }

        [Fact]
        public void SalesUserMayGiveSeveralMailAddresses()
        {
            // Role 2 drops AllowOwnerCDs and turns AllowAPI off, since the refusal rows show both
            // are refused for that role. A "; " separated list is kept and lower-cased, while the
            // role 4 row without the space is refused.
            JsonUser_Insert tUser = JsonUser_Insert.GetObject(doJson(c_User, new[] { "UserRoleType", "2", "AllowOwnerCDs", null,
                "AllowAPI", "false", "MailAddr", "'A@example.com; b@example.com'" }), false);

            Assert.Equal("a@example.com; b@example.com", tUser.MailAddr);
        }

        /// <summary>
        /// Each row breaks one role rule of c_User. The duplicate row shows codes are compared
        /// after trimming and upper-casing, and the message names the code in that form.
        /// </summary>
        [Theory]
        [InlineData("Invalid UserRoleType(Not Define)", "UserRoleType", "9")]
        [InlineData("Invalid UserRoleType(Not Allowed EnterpriseAdmin)", "UserRoleType", "3")]
        [InlineData("Invalid MailAddr", "MailAddr", "'a@example.com;b@example.com'")]
        [InlineData("AllowOwnerCDs Not Specified", "UserRoleType", "1", "AllowOwnerCDs", "[]")]
        [InlineData("AllowOwnerCDs Specified", "UserRoleType", "0")]
        [InlineData("AllowOwnerCDs Specified", "UserRoleType", "2", "AllowAPI", "false")]
        [InlineData("AllowOwnerCDs Duplicated (OwnerCD:BETA01)", "AllowOwnerCDs", "['beta01','alpha1','BETA01 ']")]
        [InlineData("AllowAPI Specified", "UserRoleType", "2", "AllowOwnerCDs", null)]
        [InlineData("AllowViewBillingInfo Not Specified", "UserRoleType", "2", "AllowOwnerCDs", null, "AllowAPI", "false", "AllowViewBillingInfo", "false")]
        [InlineData("AllowDTSUpload Specified", "AllowAPI", "false", "AllowDTSUpload", "true")]
        [InlineData("AllowDTSDownload Specified", "AllowAPI", "false", "AllowDTSDownload", "true")]
        [InlineData("ForceTwoFactorAuth Specified", "AllowWebLogin", "false", "ForceTwoFactorAuth", "true")]
        [InlineData("Invalid UserPassword(Empty", "UserPassword", null)]
        public void NewUserRefusesABreachOfTheRoleRules(string inMessage, params string[] inOverrides)
        {
            doThrows(inMessage, () => JsonUser_Insert.GetObject(doJson(c_User, inOverrides), false));
        }

        [Fact]
        public void AutoFormOwnerCodeNeedsAutoCodesAllowed()
        {
            // The second GetObject argument decides the auto-form code. With true it is accepted
            // and upper-cased, and with false it is refused as reserved.
            string tJson = doJson(c_User, new[] { "AllowOwnerCDs", "['u000123']" });
            Assert.Equal(new[] { "U000123" }, JsonUser_Insert.GetObject(tJson, true).AllowOwnerCDs);
            doThrows("Invalid OwnerCD(Reserved)", () => JsonUser_Insert.GetObject(tJson, false));
        }

        // Password reset

        [Theory]
        [InlineData("", false)]
        [InlineData(",'ResetTwoFactorAuth':true", true)]
        public void PasswordResetIsCheckedAndMissingFlagIsFalse(string inFlag, bool inExpected)
        {
            // inFlag is spliced into the JSON text before the quotes are swapped, so the empty row
            // sends no ResetTwoFactorAuth key.
            JsonUser_ResetPassword tReset = JsonUser_ResetPassword.GetObject(("{'UserPassword':'abc12345'" + inFlag + "}").Replace('\'', '"'));

            Assert.Equal("abc12345", tReset.UserPassword);
            Assert.Equal(inExpected, tReset.ResetTwoFactorAuth);
        }

        /// <summary>
        /// Unlike most fields, the password is not trimmed, so a leading space fails the format
        /// check.
        /// </summary>
        [Theory]
        [InlineData(null, "Invalid UserPassword(Empty")]
        [InlineData("'abcdefgh'", "Invalid UserPassword(Format")]
        [InlineData("' abc12345'", "Invalid UserPassword(Format")]
        public void PasswordResetRefusesABadPassword(string inPassword, string inMessage)
        {
            doThrows(inMessage, () => JsonUser_ResetPassword.GetObject(doJson(new[] { "UserPassword", inPassword })));
        }

        // Primary-owner move

        [Fact]
        public void MoveAcceptsAnUnformattedGuid()
        {
            // A 32-hex-digit value in mixed case is returned exactly as sent, with its case
            // unchanged.
            Assert.Equal("0123456789abcdefABCDEF0123456789", JsonAppOwner_MoveTo.GetObject(doJson(new[] { "NewPrimaryOwnerID", "'0123456789abcdefABCDEF0123456789'" })).NewPrimaryOwnerID);
        }

        /// <summary>
        /// The rows send a missing ID, 31 digits, a non-hex character and the dashed form, and all
        /// four give the same prefix.
        /// </summary>
        [Theory]
        [InlineData(null)]
        [InlineData("'0123456789abcdef0123456789abcde'")]
        [InlineData("'0123456789abcdeg0123456789abcdef'")]
        [InlineData("'01234567-89ab-cdef-0123-456789abcdef'")]
        public void MoveRefusesAnythingButAGuid(string inID)
        {
            doThrows("Invalid NewPrimaryOwnerID:", () => JsonAppOwner_MoveTo.GetObject(doJson(new[] { "NewPrimaryOwnerID", inID })));
        }

        // Messages posted by a host

        [Fact]
        public void PostedMessagesAreCheckedAndSubjectsShrunk()
        {
            // The doubled backslashes reach the parser as JSON escapes, so the subject holds a
            // real CR, LF and tab. The expected "Diskfull" shows the subject is trimmed and the
            // control characters are removed with nothing put in their place.
            JsonMessage_Entries tEntries = JsonMessage_Entries.GetObject(("{'HostName':'web-01.prod_#1','Messages':["
                + "{'MessageType':2,'MessageCD':' ex000001 ','Subject':' Disk\\r\\n\\tfull ','Body':'line1\\nline2'}]}").Replace('\'', '"'));

            JsonMessage_Entry tEntry = tEntries.Messages[0];
            // The subject loses line breaks and tabs, the body is kept as sent.
            Assert.Equal(new[] { "web-01.prod_#1", "EX000001", "Diskfull", "line1\nline2" }, new[] { tEntries.HostName, tEntry.MessageCD, tEntry.Subject, tEntry.Body });
            // Type 2 parses as Information.
            Assert.Equal(MessageTypeCode.Information, tEntry.MessageType);
        }

        [Theory]
        [InlineData("Invalid MessageType:3", "MessageType", "3")]
        [InlineData("Invalid NotificationCD:CPU0001", "MessageCD", "'CPU0001'")]
        [InlineData("Subject is Empty", "Subject", "'\\r\\n\\t '")]
        [InlineData("Body is Empty", "Body", "' \\t\\r\\n'")]
        public void PostedMessageRefusesABadField(string inMessage, params string[] inOverrides)
        {
            // A valid single entry that each row breaks in one field. The MessageCD row reports
            // its error as a NotificationCD.
            string tJson = doJson(new[] { "MessageType", "1", "MessageCD", "'EX000001'", "Subject", "'s'", "Body", "'b'" }, inOverrides);

            doThrows(inMessage, () => JsonMessage_Entry.GetObject(tJson));
        }

        [Theory]
        [InlineData("Web01", "Invalid HostName:Web01")]
        [InlineData("aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa", "Invalid HostName:")]
        [InlineData("web01", "Subject is Empty")]
        public void PostedBatchRefusesABadHostOrAnyBadEntry(string inHostName, string inMessage)
        {
            // The second entry has a blank subject, so a host name that passes lets the entry
            // error surface. The upper-case and the long host names fail first, with their own
            // messages.
            string tJson = ("{'HostName':'" + inHostName + "','Messages':[{'MessageType':0,'MessageCD':'EX000001','Subject':'s','Body':'b'},"
                + "{'MessageType':0,'MessageCD':'EX000002','Subject':' ','Body':'b'}]}").Replace('\'', '"');

            doThrows(inMessage, () => JsonMessage_Entries.GetObject(tJson));
        }

        // Node cost settings update

        private static JsonNodeCostInfo_Update doCost(string inAttribute, Kind inType, bool inMulti, params string[] inOverrides)
        {
            // Only the owner attribute and the node's type and multi-instance flag vary between
            // cases.
            TBLOwner tOwner = new TBLOwner { OwnerCD = "ACME01", OwnerAttributeCD = inAttribute };
            TBLNode tNode = new TBLNode { AllowSalesNodeType = inType, IsMultiInstanceNode = inMulti };
            return JsonNodeCostInfo_Update.GetObject(tOwner, tNode, doJson(c_Cost, inOverrides));
        }

        [Fact]
        public void NodeCostUpdateOfAnOwnerWithNodeControl()
        {
            // An ENTERPRISE owner with a single-instance Windows_AmazonEC2 node keeps every flag
            // as sent.
            JsonNodeCostInfo_Update tCost = doCost("ENTERPRISE", Kind.Windows_AmazonEC2, false);

            Assert.Equal(31, tCost.LimitDays);
            Assert.Equal(new[] { true, true, false, true, false },
                new[] { tCost.AllowAPIWatch, tCost.AllowAgentResource, tCost.AllowAgentProcess, tCost.AllowAgentLog, tCost.AllowPhoneCall });
            // Separate endpoint limits: the total is their sum, the sent total is not read.
            Assert.Equal(new[] { 15, 5, 10, 0 }, new[] { tCost.EndpointNumber, tCost.PingWatchMaxNumber, tCost.HttpWatchMaxNumber, tCost.TCPPortWatchMaxNumber });
        }

        [Theory]
        [InlineData("STANDARD", Kind.Windows_OnPremises, 7, true)]
        [InlineData("BASIC", Kind.NetworkDevice, 0, false)]
        public void NodeCostUpdateOfAnOwnerWithoutNodeControl(string inAttribute, Kind inType, int inLimitDays, bool inAgent)
        {
            // The agent flags are sent opposite to the expected ones, so the assertions prove they
            // are set from the node type and not read.
            string tSent = (inAgent == true ? "false" : "true");
            JsonNodeCostInfo_Update tCost = doCost(inAttribute, inType, false, "LimitDays", inLimitDays.ToString(), "AllowAPIWatch", "false",
                "AllowAgentResource", tSent, "AllowAgentProcess", tSent, "AllowAgentLog", tSent, "EndpointNumber", "10");

            Assert.Equal(inLimitDays, tCost.LimitDays);
            // Agents follow the node type, phone calls stay on, one limit serves all.
            Assert.Equal(new[] { inAgent, inAgent, inAgent, true }, new[] { tCost.AllowAgentResource, tCost.AllowAgentProcess, tCost.AllowAgentLog, tCost.AllowPhoneCall });
            // All four limits take the sent EndpointNumber of 10 instead of c_Cost's 5, 10 and 0.
            Assert.Equal(new[] { 10, 10, 10, 10 }, new[] { tCost.EndpointNumber, tCost.PingWatchMaxNumber, tCost.HttpWatchMaxNumber, tCost.TCPPortWatchMaxNumber });
        }

        /// <summary>
        /// The base c_Cost asks for API watching, which is refused for a multi-instance node, for
        /// Linux_OnPremises and for NetworkDevice. 30 days is undefined for STANDARD, and 7 is
        /// refused for BASIC though STANDARD takes it. Ping 7 and TCP port 3 are not defined
        /// values, unlike 5, 10 and 0, and STANDARD refuses an EndpointNumber of 15. A
        /// NetworkDevice with every watch at zero needs an endpoint number, while SQLAzure under
        /// STANDARD refuses one.
        /// </summary>
        [Theory]
        [InlineData("STANDARD", Kind.Windows_AmazonEC2, false, "Invalid LimitDays(Not Define)", "LimitDays", "30")]
        [InlineData("BASIC", Kind.Windows_AmazonEC2, false, "Invalid LimitDays(Not Allowed)", "LimitDays", "7")]
        [InlineData("ENTERPRISE", Kind.Windows_AmazonEC2, true, "Invalid AllowAPIWatch(InstanceType Not Allowed)")]
        [InlineData("ENTERPRISE", Kind.Linux_OnPremises, false, "Invalid AllowAPIWatch(CloudType Not Allowed)")]
        [InlineData("ENTERPRISE", Kind.NetworkDevice, false, "Invalid AllowAPIWatch(NodeType Not Allowed)")]
        [InlineData("ENTERPRISE", Kind.NetworkDevice, false, "Invalid AllowAgent(Not Allowed)", "AllowAPIWatch", "false")]
        [InlineData("ENTERPRISE", Kind.Windows_AmazonEC2, false, "Invalid PingWatchMaxNumber(Not Define)", "PingWatchMaxNumber", "7")]
        [InlineData("ENTERPRISE", Kind.Windows_AmazonEC2, false, "Invalid TCPPortWatchMaxNumber(Not Define)", "TCPPortWatchMaxNumber", "3")]
        [InlineData("STANDARD", Kind.Windows_AmazonEC2, false, "Invalid EndpointNumber(Not Define)", "EndpointNumber", "15")]
        [InlineData("ENTERPRISE", Kind.NetworkDevice, false, "Invalid EndpointNumber(Required)", "AllowAPIWatch", "false",
            "AllowAgentResource", "false", "AllowAgentLog", "false", "PingWatchMaxNumber", "0", "HttpWatchMaxNumber", "0")]
        [InlineData("STANDARD", Kind.SQLAzure, false, "Invalid EndpointNumber(Not Allowed)", "AllowAPIWatch", "false")]
        public void NodeCostUpdateRefusesWhatTheOwnerAttributeOrNodeForbids(string inAttribute, Kind inType, bool inMulti, string inMessage, params string[] inOverrides)
        {
            doThrows(inMessage, () => doCost(inAttribute, inType, inMulti, inOverrides));
        }
    }
}
