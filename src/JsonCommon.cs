/*
 * Validation and conversion helpers for fields arriving in JSON requests about owners, users,
 * nodes, notifications and messages. Each Check method either returns the accepted value, often
 * the normalized form written by a Bridge.Common code checker, or throws JsonCheckException with
 * the reason and usually the raw input. Several rules span fields, such as billing type with
 * charge mode, role with permissions, or node type with cloud and instance type, so callers pass
 * in values they have already checked. Limits come from configuration singletons and the owner
 * attribute passed in. The methods hold no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;

namespace lorrevia.com.UCS.Json
{
    /// <summary>
    /// Stateless static class; every public member can be called on its own, and none depends on
    /// another having run first.
    /// </summary>
    public class JsonCommon
    {
        /// <summary>
        /// Runs a count-style query and returns the integer in the first column of the first row,
        /// or 0 when the query yields no rows.
        /// </summary>
        public static int GetCount(Central.UCSDBConnectOwner inUCSDBConnectOwner, string inSQL)
        {
            int tCount = 0;
            // The using block disposes the reader, and so releases its connection hold, even when
            // int.Parse throws.
            using (SqlDataReader sqlDataReader = Central.TBLConsoleInfo.GetDataReader(inUCSDBConnectOwner, inSQL))
            {
                // HasRows is tested before Read so an empty result leaves tCount at 0; only the
                // first row is read, and any later rows are ignored.
                if (sqlDataReader.HasRows && sqlDataReader.Read() == true)
                {
                    // int.Parse throws FormatException if the column's string form is not an
                    // integer, such as a decimal or empty text; no fallback value is used.
                    tCount = int.Parse(Central.DBControl.GetDBString(sqlDataReader[0]));
                }
            }
            return tCount;
        }
        /// <summary>
        /// Validates one owner code and returns the checker's output. With auto codes allowed,
        /// Check_All is used, which accepts whatever that checker accepts; otherwise only the
        /// manual form is accepted.
        /// </summary>
        public static string CheckOwnerCD(string inOwnerCD, bool inAllowAutoCD)
        {
            string tCheckOwnerCD;
            Bridge.Common.Code_OwnerCD.CheckResultCode tCheckResult;
            if (inAllowAutoCD == true)
            {
                tCheckResult = Bridge.Common.Code_OwnerCD.Check_All(inOwnerCD, out tCheckOwnerCD);
            }
            else
            {
                tCheckResult = Bridge.Common.Code_OwnerCD.Check_Manual(inOwnerCD, out tCheckOwnerCD);
            }
            if (tCheckResult != Bridge.Common.Code_OwnerCD.CheckResultCode.OK)
            {
                // The failing result code is put into the message so a caller can tell which rule
                // the code broke.
                throw new JsonCheckException("Invalid OwnerCD(" + tCheckResult + "):" + inOwnerCD);
            }
            return tCheckOwnerCD;
        }
        /// <summary>
        /// Validates the owner code for a new owner. An empty code is accepted only when auto codes
        /// are allowed and the billing type is not Admin, and it comes back as string.Empty. A
        /// non-empty code is checked either as a manual code or as an auto code, and an auto code
        /// must also start with the prefix for its billing mode.
        /// </summary>
        public static string CheckOwnerCD_Insert(string inOwnerCD, BillingTypeCode inBillingType, bool inNoCharge, bool inAllowAutoCD, string inPrefix_AutoCD, string inPrefix_Trial)
        {
            if (string.IsNullOrEmpty(inOwnerCD) == true)
            {
                // The order matters: the auto-code check comes before the Admin check, so an empty
                // code with auto codes off gets the "Not Allowed" message whatever the billing
                // type.
                if (inAllowAutoCD == false)
                {
                    throw new JsonCheckException("Invalid OwnerCD(Empty/Not Allowed)");
                }
                if (inBillingType == BillingTypeCode.Admin)
                {
                    throw new JsonCheckException("Invalid OwnerCD(Empty/Billing Type Not Allowed");
                }
                // Null input is returned as string.Empty here, not as null.
                return string.Empty;
            }
            bool tManual;
            // Admin owners always take the manual rule, even when auto codes are allowed; the auto
            // rule is used only for other billing types with auto codes allowed.
            if (inBillingType == BillingTypeCode.Admin)
            {
                tManual = true;
            }
            else if (inAllowAutoCD == true)
            {
                tManual = false;
            }
            else
            {
                tManual = true;
            }
            // Starts as null because Check_Auto takes it by ref and so needs an assigned value.
            string tCheckOwnerCD = null;
            if (tManual == true)
            {
                Bridge.Common.Code_OwnerCD.CheckResultCode tManualCheckResult = Bridge.Common.Code_OwnerCD.Check_Manual(inOwnerCD, out tCheckOwnerCD);
                if (tManualCheckResult != Bridge.Common.Code_OwnerCD.CheckResultCode.OK)
                {
                    throw new JsonCheckException("Invalid OwnerCD(" + tManualCheckResult + "):" + inOwnerCD);
                }
            }
            else
            {
                Bridge.Common.Code_OwnerCD.CheckResultCode tAutoCheckResult = Bridge.Common.Code_OwnerCD.Check_Auto(inOwnerCD, ref tCheckOwnerCD);
                if (tAutoCheckResult != Bridge.Common.Code_OwnerCD.CheckResultCode.OK)
                {
                    throw new JsonCheckException("Invalid OwnerCD(" + tAutoCheckResult + "):" + inOwnerCD);
                }
                // The prefix check runs on the value that Check_Auto returned, not on the raw
                // input. For example, an Online owner with inNoCharge true must start with
                // inPrefix_Trial.
                string tPrefixCD = GetOwnerCD_AutoPrefix(inBillingType, inNoCharge, inPrefix_AutoCD, inPrefix_Trial);
                if (tCheckOwnerCD.StartsWith(tPrefixCD) == false)
                {
                    throw new JsonCheckException("Invalid OwnerCD(Prefix Error):" + inOwnerCD);
                }
            }
            return tCheckOwnerCD;
        }
        /// <summary>
        /// Chooses the auto-code prefix. Only an Online owner with no charge gets the trial prefix;
        /// every other billing type, and Online with charge, gets inPrefix_AutoCD.
        /// </summary>
        public static string GetOwnerCD_AutoPrefix(BillingTypeCode inBillingType, bool inNoCharge, string inPrefix_AutoCD, string inPrefix_Trial)
        {
            if (inBillingType != BillingTypeCode.Online)
            {
                return inPrefix_AutoCD;
            }
            if (inNoCharge == false)
            {
                return inPrefix_AutoCD;
            }
            return inPrefix_Trial;
        }
        /// <summary>
        /// Validates an owner name and returns the name written by the name checker, which may
        /// differ from the input.
        /// </summary>
        public static string CheckOwnerName(string inOwnerName)
        {
            string tCheckOwnerName;
            Bridge.Common.Code_OwnerName.CheckResultCode tCheckResult = Bridge.Common.Code_OwnerName.Check(inOwnerName, out tCheckOwnerName);
            if (tCheckResult != Bridge.Common.Code_OwnerName.CheckResultCode.OK)
            {
                throw new JsonCheckException("Invalid OwnerName(" + tCheckResult + "):" + inOwnerName);
            }
            return tCheckOwnerName;
        }
        /// <summary>
        /// Enforces that an Admin owner is always no-charge. Every other billing type passes its
        /// flag through unchanged.
        /// </summary>
        public static bool CheckNoCharge(BillingTypeCode inBillingType, bool inNoCharge)
        {
            if (inBillingType == BillingTypeCode.Admin && inNoCharge == false)
            {
                throw new JsonCheckException("Invalid BillingType(Charge Not Allowed)");
            }
            return inNoCharge;
        }
        /// <summary>
        /// Maps the JSON billing enum to the database enum by member name. Any value other than
        /// Sales, Online or Internal, including an undefined cast integer, falls to Admin, so run
        /// CheckBillingType first if that matters.
        /// </summary>
        public static BCL.DB.BillingTypeCode GetBillingType_Json2DB(BillingTypeCode inBillingType)
        {
            if (inBillingType == BillingTypeCode.Sales)
            {
                return BCL.DB.BillingTypeCode.Sales;
            }
            if (inBillingType == BillingTypeCode.Online)
            {
                return BCL.DB.BillingTypeCode.Online;
            }
            if (inBillingType == BillingTypeCode.Internal)
            {
                return BCL.DB.BillingTypeCode.Internal;
            }
            return BCL.DB.BillingTypeCode.Admin;
        }
        /// <summary>
        /// Reverse of GetBillingType_Json2DB, with the same fallback: any database value other than
        /// Sales, Online or Internal becomes Admin.
        /// </summary>
        public static BillingTypeCode GetBillingType_DB2Json(BCL.DB.BillingTypeCode inBillingType)
        {
            if (inBillingType == BCL.DB.BillingTypeCode.Sales)
            {
                return BillingTypeCode.Sales;
            }
            if (inBillingType == BCL.DB.BillingTypeCode.Online)
            {
                return BillingTypeCode.Online;
            }
            if (inBillingType == BCL.DB.BillingTypeCode.Internal)
            {
                return BillingTypeCode.Internal;
            }
            return BillingTypeCode.Admin;
        }
        /// <summary>
        /// Decides whether a billing code is required. It must be empty when cost move is on and
        /// the type is Admin or Internal, and it must be empty for no-charge owners. Otherwise it
        /// must pass the billing-code checker.
        /// </summary>
        public static string CheckBillingCD(BillingTypeCode inBillingType, bool inNoCharge, string inBillingCD)
        {
            // Read from the global configuration instance, not from a parameter. With this flag
            // off, Admin and Internal owners go on to the no-charge test and may need a billing
            // code.
            if (Bridge.Common.INICentralValues.INIInstance.Owner_AllowCostMove == true)
            {
                if (inBillingType == BillingTypeCode.Admin || inBillingType == BillingTypeCode.Internal)
                {
                    if (string.IsNullOrEmpty(inBillingCD) == false)
                    {
                        throw new JsonCheckException("Invalid BillingCD(Not Empty)");
                    }
                    return string.Empty;
                }
            }
            // For example, Sales with inNoCharge true and a blank code returns string.Empty, while
            // the same owner with a non-blank code throws "Not Empty".
            if (inNoCharge == true)
            {
                if (string.IsNullOrEmpty(inBillingCD) == false)
                {
                    throw new JsonCheckException("Invalid BillingCD(Not Empty)");
                }
                return string.Empty;
            }
            string tCheckBillingCD;
            Bridge.Common.Code_BillingCD.CheckResultCode tCheckResult = Bridge.Common.Code_BillingCD.Check(inBillingCD, out tCheckBillingCD);
            if (tCheckResult != Bridge.Common.Code_BillingCD.CheckResultCode.OK)
            {
                throw new JsonCheckException("Invalid BillingCD(" + tCheckResult + "):" + inBillingCD);
            }
            return tCheckBillingCD;
        }
        /// <summary>
        /// Validates the department code against billing type and the department-control switch. A
        /// code is allowed only for Sales/Online-style types, meaning neither Admin nor Internal,
        /// with control on, and in that case it is also required.
        /// </summary>
        public static string CheckDepartmentCD(bool inUse_App_DepartmentControl, BillingTypeCode inBillingType, string inDepartmentCD)
        {
            // Empty input never throws for Admin or Internal, and never throws when control is
            // off; it is then returned as string.Empty.
            if (string.IsNullOrEmpty(inDepartmentCD) == true)
            {
                if (inBillingType != BillingTypeCode.Admin && inBillingType != BillingTypeCode.Internal)
                {
                    if (inUse_App_DepartmentControl == true)
                    {
                        throw new JsonCheckException("Invalid DepartmentCD(Empty)");
                    }
                }
                return string.Empty;
            }
            // A non-empty code is refused in three cases, Admin, Internal and control off, before
            // the format check runs, so those cases never reach the checker.
            if (inBillingType == BillingTypeCode.Admin)
            {
                throw new JsonCheckException("Invalid DepartmentCD(Not Empty)");
            }
            if (inBillingType == BillingTypeCode.Internal)
            {
                throw new JsonCheckException("Invalid DepartmentCD(Not Empty)");
            }
            if (inUse_App_DepartmentControl == false)
            {
                throw new JsonCheckException("Invalid DepartmentCD(Not Empty)");
            }
            string tCheckDepartmentCD;
            Bridge.Common.Code_DepartmentCD.CheckResultCode tCheckResult = Bridge.Common.Code_DepartmentCD.Check(inDepartmentCD, out tCheckDepartmentCD);
            if (tCheckResult != Bridge.Common.Code_DepartmentCD.CheckResultCode.OK)
            {
                throw new JsonCheckException("Invalid DepartmentCD(" + tCheckResult + "):" + inDepartmentCD);
            }
            return tCheckDepartmentCD;
        }
        /// <summary>
        /// Two stages: the format check normalizes the code, and the normalized value must then be
        /// registered in the system configuration. A well-formed but unknown code gets a "Not
        /// Found" message.
        /// </summary>
        public static string CheckOwnerAttributeCD(string inOwnerAttributeCD)
        {
            string tOwnerAttributeCD;
            Bridge.Common.Code_OwnerAttributeCD.CheckResultCode tCheckResult = Bridge.Common.Code_OwnerAttributeCD.Check(inOwnerAttributeCD, out tOwnerAttributeCD);
            if (tCheckResult != Bridge.Common.Code_OwnerAttributeCD.CheckResultCode.OK)
            {
                throw new JsonCheckException("Invalid OwnerAttributeCD(" + tCheckResult + "):" + inOwnerAttributeCD);
            }
            // The lookup uses the checker's output, not the raw input, so the registry is searched
            // with the normalized form.
            if (Central.INISystemValues.GetInstance().CheckOwnerAttributeCD(tOwnerAttributeCD) == false)
            {
                throw new JsonCheckException("Invalid OwnerAttributeCD(Not Found):" + inOwnerAttributeCD);
            }
            return tOwnerAttributeCD;
        }
        /// <summary>
        /// Cost-person details are required exactly when cost persons are allowed and the billing
        /// type is Internal; in every other case the object must be null. On success the method
        /// returns nothing, but it writes the normalized department name, person name and mail
        /// address back into the passed object.
        /// </summary>
        public static void CheckCostPerson(bool inAllowCostPerson, string inCostPerson_MailAddrPattern, BillingTypeCode inBillingType, JsonCostPerson inJsonCostPerson)
        {
            if (inAllowCostPerson == true && inBillingType == BillingTypeCode.Internal)
            {
                if (inJsonCostPerson == null)
                {
                    throw new JsonCheckException("Invalid CostPerson(Not Specified)");
                }
                string tCheckDepartmentName;
                // Each field is checked and then overwritten in place, in order, so if a later
                // field fails, earlier fields of the object have already been changed.
                Bridge.Common.Code_DepartmentName.CheckResultCode tCheckDepartmentNameResult = Bridge.Common.Code_DepartmentName.Check(inJsonCostPerson.DepartmentName, out tCheckDepartmentName);
                if (tCheckDepartmentNameResult != Bridge.Common.Code_DepartmentName.CheckResultCode.OK)
                {
                    throw new JsonCheckException("Invalid CostPerson/DepartmentName : " + inJsonCostPerson.DepartmentName);
                }
                inJsonCostPerson.DepartmentName = tCheckDepartmentName;
                string tCheckPersonName;
                Bridge.Common.Code_WebUserName.CheckResultCode tCheckPersonNameResult = Bridge.Common.Code_WebUserName.Check(inJsonCostPerson.PersonName, out tCheckPersonName);
                if (tCheckPersonNameResult != Bridge.Common.Code_WebUserName.CheckResultCode.OK)
                {
                    throw new JsonCheckException("Invalid CostPerson/PersonName : " + inJsonCostPerson.PersonName);
                }
                inJsonCostPerson.PersonName = tCheckPersonName;
                // The address is trimmed and lower-cased before both checks, and this lower-cased
                // form is what gets stored. A null MailAddr throws NullReferenceException here,
                // not JsonCheckException.
                string tMailAddr = inJsonCostPerson.MailAddr.Trim().ToLower();
                if (Bridge.Common.CheckMethod.IsMailAddr(tMailAddr) == false)
                {
                    throw new JsonCheckException("Invalid CostPerson/MailAddr : " + inJsonCostPerson.MailAddr);
                }
                // Besides the general address-format check, the address must also match the
                // configured pattern passed in by the caller.
                if (Bridge.Common.CheckMethod.RegularExpression(tMailAddr, inCostPerson_MailAddrPattern, true) == false)
                {
                    throw new JsonCheckException("Invalid CostPerson/MailAddr : " + inJsonCostPerson.MailAddr);
                }
                inJsonCostPerson.MailAddr = tMailAddr;
            }
            else
            {
                if (inJsonCostPerson != null)
                {
                    throw new JsonCheckException("Invalid CostPerson(Specified)");
                }
            }
        }
        /// <summary>
        /// Validates cost-move details. When doNumberReqired says they are needed, a department
        /// name and a cost-centre number must be present and valid, and a destination number is
        /// optional but checked if given. Otherwise any object present must have all three fields
        /// empty. Valid values are normalized in place.
        /// </summary>
        public static void CheckCostMove(bool inAllowCostMove, BillingTypeCode inBillingType, bool inNoCharge, JsonCostMove inJsonCostMove)
        {
            if (doNumberReqired(inAllowCostMove, inBillingType, inNoCharge, inJsonCostMove) == true)
            {
                if (inJsonCostMove == null)
                {
                    throw new JsonCheckException("CostMove Not Specified");
                }
                // Presence checks come before any format check, so a missing cost-centre number is
                // reported even when the department name would also fail its format.
                if (string.IsNullOrEmpty(inJsonCostMove.DepartmentName) == true)
                {
                    throw new JsonCheckException("CostMove_Department Not Specified");
                }
                if (string.IsNullOrEmpty(inJsonCostMove.CostCenterNumber) == true)
                {
                    throw new JsonCheckException("CostMove_CostCenterNumber Not Specified");
                }
                string tCheckDepartmentName;
                Bridge.Common.Code_DepartmentName.CheckResultCode tCheckDepartmentResult = Bridge.Common.Code_DepartmentName.Check(inJsonCostMove.DepartmentName, out tCheckDepartmentName);
                if (tCheckDepartmentResult != Bridge.Common.Code_DepartmentName.CheckResultCode.OK)
                {
                    throw new JsonCheckException("Invalid CostMove_Department");
                }
                inJsonCostMove.DepartmentName = tCheckDepartmentName;
                string tCheckCostCenterNumber;
                // DestinationNumber is optional; it is checked and replaced only when non-empty,
                // and it uses the same checker as CostCenterNumber.
                if (string.IsNullOrEmpty(inJsonCostMove.DestinationNumber) == false)
                {
                    string tCheckDestinationNumber;
                    Bridge.Common.Code_IxterioCostNumber.CheckResultCode tCheckDestinationNumberResult = Bridge.Common.Code_IxterioCostNumber.Check(inJsonCostMove.DestinationNumber, out tCheckDestinationNumber);
                    if (tCheckDestinationNumberResult != Bridge.Common.Code_IxterioCostNumber.CheckResultCode.OK)
                    {
                        throw new JsonCheckException("Invalid CostMove_DestinationNumber");
                    }
                    inJsonCostMove.DestinationNumber = tCheckDestinationNumber;
                }
                Bridge.Common.Code_IxterioCostNumber.CheckResultCode tCheckCostCenterNumberResult = Bridge.Common.Code_IxterioCostNumber.Check(inJsonCostMove.CostCenterNumber, out tCheckCostCenterNumber);
                if (tCheckCostCenterNumberResult != Bridge.Common.Code_IxterioCostNumber.CheckResultCode.OK)
                {
                    throw new JsonCheckException("Invalid CostMove_CostCenterNumber");
                }
                inJsonCostMove.CostCenterNumber = tCheckCostCenterNumber;
            }
            else
            {
                // Here the object may still be present. For example, an Internal charging owner
                // with Disable true, or any non-Internal owner, may send an object, but only with
                // every field blank.
                if (inJsonCostMove != null)
                {
                    if (string.IsNullOrEmpty(inJsonCostMove.DepartmentName) == false)
                    {
                        throw new JsonCheckException("CostMove_Department Specified");
                    }
                    if (string.IsNullOrEmpty(inJsonCostMove.DestinationNumber) == false)
                    {
                        throw new JsonCheckException("CostMove_DestinationNumber Specified");
                    }
                    if (string.IsNullOrEmpty(inJsonCostMove.CostCenterNumber) == false)
                    {
                        throw new JsonCheckException("CostMove_CostCenterNumber Specified");
                    }
                }
            }
        }
        /// <summary>
        /// True only when all five conditions hold: cost move allowed, billing type Internal, owner
        /// charged, object present, and object not disabled. For example, Internal with inNoCharge
        /// true returns false, so the caller then requires blank fields.
        /// </summary>
        private static bool doNumberReqired(bool inAllowCostMove, BillingTypeCode inBillingType, bool inNoCharge, JsonCostMove inJsonCostMove)
        {
            if (inAllowCostMove == false)
            {
                return false;
            }
            if (inBillingType != BillingTypeCode.Internal)
            {
                return false;
            }
            if (inNoCharge == true)
            {
                return false;
            }
            if (inJsonCostMove == null)
            {
                return false;
            }
            if (inJsonCostMove.Disable == true)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// When inUseKicker is true, a plan value is required and must be a defined member of
        /// KickerPlanCode. When it is false, any value is refused, including a defined one.
        /// </summary>
        public static void CheckKickerPlan(bool inUseKicker, KickerPlanCode? inKickerPlan)
        {
            if (inUseKicker == true)
            {
                if (inKickerPlan.HasValue == false)
                {
                    throw new JsonCheckException("KickerPlan Not Specified");
                }
                KickerPlanCode tKickerPlanCode;
                // The parsed value is discarded; the call serves only to confirm that the integer
                // behind the nullable enum maps to a member.
                if (Bridge.Common.EnumMethod.TryParse_Number<KickerPlanCode>((int)inKickerPlan.Value, out tKickerPlanCode) == false)
                {
                    throw new JsonCheckException("Invalid KickerPlan : " + (int)inKickerPlan.Value);
                }
            }
            else
            {
                if (inKickerPlan.HasValue == true)
                {
                    throw new JsonCheckException("KickerPlan Specified");
                }
            }
        }
        public const string c_InitStartDateString = "19700101";
        /// <summary>
        /// Parses an eight-character start date and, depending on charge mode, may require that it
        /// ends in "01". The no-charge path consults DateLimitation_1st_Trial and the charging path
        /// consults DateLimitation_1st.
        /// </summary>
        public static Bridge.Common.UTCDateTime CheckStartDate(Bridge.Common.INICentralValues inINICentralValues, Bridge.Common.INIBillingAttribute inINIBillingAttribute, bool inNoChage, string inDateString)
        {
            // The length is checked before parsing, so strings the parser might accept in another
            // length are refused. A null string throws NullReferenceException here.
            if (inDateString.Length != 8)
            {
                throw new JsonCheckException("Invalid StartDate(Length Error):" + inDateString);
            }
            Bridge.Common.UTCDateTime tUTCDateTime;
            if (Bridge.Common.UTCDateTime.TryParse(inDateString, true, out tUTCDateTime) == false)
            {
                throw new JsonCheckException("Invalid StartDate(Parse Error):" + inDateString);
            }
            // The test is on the raw string's last two characters, done after a successful parse,
            // and it only throws when the flag for the matching charge mode is set.
            if (inDateString.EndsWith("01") == false)
            {
                if (inNoChage == true)
                {
                    if (inINIBillingAttribute.DateLimitation_1st_Trial == true)
                    {
                        throw new JsonCheckException("Invalid StartDate(Not 1st):" + inDateString);
                    }
                }
                else
                {
                    if (inINIBillingAttribute.DateLimitation_1st == true)
                    {
                        throw new JsonCheckException("Invalid StartDate(Not 1st):" + inDateString);
                    }
                }
            }
            return tUTCDateTime;
        }
        /// <summary>
        /// Same length and parse checks as CheckStartDate, without the rule that the string must
        /// end in "01" and without any configuration.
        /// </summary>
        public static Bridge.Common.UTCDateTime CheckStartDate_AppOwner(string inDateString)
        {
            if (inDateString.Length != 8)
            {
                throw new JsonCheckException("Invalid StartDate(Length Error):" + inDateString);
            }
            Bridge.Common.UTCDateTime tUTCDateTime;
            if (Bridge.Common.UTCDateTime.TryParse(inDateString, true, out tUTCDateTime) == false)
            {
                throw new JsonCheckException("Invalid StartDate(Parse Error):" + inDateString);
            }
            return tUTCDateTime;
        }
        /// <summary>
        /// Rejects integers that are not BillingTypeCode members, then requires the configuration
        /// switch for Online or Internal. Sales and Admin pass with no switch.
        /// </summary>
        public static BillingTypeCode CheckBillingType(Bridge.Common.INICentralValues inINICentralValues, BillingTypeCode inBillingType)
        {
            int tBillingType = (int)inBillingType;
            if (Bridge.Common.EnumMethod.IsDefined_Number<BillingTypeCode>(tBillingType) == false)
            {
                throw new JsonCheckException("Invalid BillingType(Not Define):" + tBillingType);
            }
            if (inBillingType == BillingTypeCode.Online)
            {
                if (inINICentralValues.Owner_AllowBillingOnline == false)
                {
                    throw new JsonCheckException("Invalid BillingType(Not Allowed)");
                }
            }
            else if (inBillingType == BillingTypeCode.Internal && inINICentralValues.Owner_AllowBillingInternal == false)
            {
                throw new JsonCheckException("Invalid BillingType(Not Allowed)");
            }
            return inBillingType;
        }
        /// <summary>
        /// Format check, then the normalized route code must exist in the system configuration. The
        /// two failures produce different messages.
        /// </summary>
        public static string CheckWebGateRouteCD(string inWebGateRouteCD)
        {
            string tRouteCD;
            Bridge.Common.Code_WebGateRouteCD.CheckResultCode tWebGateRouteCDResult = Bridge.Common.Code_WebGateRouteCD.Check(inWebGateRouteCD, out tRouteCD);
            if (tWebGateRouteCDResult != Bridge.Common.Code_WebGateRouteCD.CheckResultCode.OK)
            {
                throw new JsonCheckException("Invalid WebGateRouteCD(" + tWebGateRouteCDResult + "):" + inWebGateRouteCD);
            }
            if (Central.INISystemValues.GetInstance().CheckWebGateRouteCD(tRouteCD) == false)
            {
                throw new JsonCheckException("Not Found WebGateRouteCD:" + inWebGateRouteCD);
            }
            return tRouteCD;
        }
        /// <summary>
        /// Lower-cases the address and validates it. Only the Sales role may supply several
        /// addresses in one string; every other role must give a single address. The lower-cased
        /// form is returned, and it is not trimmed.
        /// </summary>
        public static string CheckMailAddr(UserRoleTypeCode inUserRoleType, string inMailAddr)
        {
            if (string.IsNullOrEmpty(inMailAddr) == true)
            {
                throw new JsonCheckException("Invalid MailAddr(NullOrEmpty)");
            }
            string tMailAddr = inMailAddr.ToLower();
            if (inUserRoleType == UserRoleTypeCode.Sales)
            {
                if (Bridge.Common.CheckMethod.IsMailAddr_Multi(tMailAddr) == false)
                {
                    throw new JsonCheckException("Invalid MailAddr:" + inMailAddr);
                }
            }
            else
            {
                if (Bridge.Common.CheckMethod.IsMailAddr(tMailAddr) == false)
                {
                    throw new JsonCheckException("Invalid MailAddr:" + inMailAddr);
                }
            }
            return tMailAddr;
        }
        /// <summary>
        /// Validates a user code through its checker and returns the checker's output.
        /// </summary>
        public static string CheckUserCD(string inUserCD)
        {
            string tCheckUserCD;
            Bridge.Common.Code_WebUserCD.CheckResultCode tCheckUserCDResult = Bridge.Common.Code_WebUserCD.Check(inUserCD, out tCheckUserCD);
            if (tCheckUserCDResult != Bridge.Common.Code_WebUserCD.CheckResultCode.OK)
            {
                throw new JsonCheckException("Invalid UserCD(" + tCheckUserCDResult + "):" + inUserCD);
            }
            return tCheckUserCD;
        }
        /// <summary>
        /// Validates a user display name; the same checker is used for cost-person names in
        /// CheckCostPerson.
        /// </summary>
        public static string CheckUserName(string inUserName)
        {
            string tCheckUserName;
            Bridge.Common.Code_WebUserName.CheckResultCode tCheckUserNameResult = Bridge.Common.Code_WebUserName.Check(inUserName, out tCheckUserName);
            if (tCheckUserNameResult != Bridge.Common.Code_WebUserName.CheckResultCode.OK)
            {
                throw new JsonCheckException("Invalid UserName(" + tCheckUserNameResult + "):" + inUserName);
            }
            return tCheckUserName;
        }
        /// <summary>
        /// Guards against integers cast into UserRoleTypeCode that match no member; role-specific
        /// rules are left to CheckUserRoleType4General and CheckUserRoleType4Center.
        /// </summary>
        public static UserRoleTypeCode CheckUserRoleType(UserRoleTypeCode inUserRoleType)
        {
            int tUserRoleType = (int)inUserRoleType;
            if (Bridge.Common.EnumMethod.IsDefined_Number<UserRoleTypeCode>(tUserRoleType) == false)
            {
                throw new JsonCheckException("Invalid UserRoleType(Not Define):" + tUserRoleType);
            }
            return inUserRoleType;
        }
        /// <summary>
        /// Accepts only the four general roles: EnterpriseAdmin, NodeAdmin, ServiceAdmin and User.
        /// Any other value, including center roles and undefined values, throws.
        /// </summary>
        public static void CheckUserRoleType4General(UserRoleTypeCode inUserRoleType)
        {
            switch (inUserRoleType)
            {
                case UserRoleTypeCode.EnterpriseAdmin:
                case UserRoleTypeCode.NodeAdmin:
                case UserRoleTypeCode.ServiceAdmin:
                case UserRoleTypeCode.User:
                    {
                        return;
                    }
            }
            throw new JsonCheckException("Invalid UserRoleType(Not Allow):" + inUserRoleType);
        }
        /// <summary>
        /// Accepts only FullController, Controller and Sales; this set does not overlap the one in
        /// CheckUserRoleType4General.
        /// </summary>
        public static void CheckUserRoleType4Center(UserRoleTypeCode inUserRoleType)
        {
            switch (inUserRoleType)
            {
                case UserRoleTypeCode.FullController:
                case UserRoleTypeCode.Controller:
                case UserRoleTypeCode.Sales:
                    {
                        return;
                    }
            }
            throw new JsonCheckException("Invalid UserRoleType(Not Allow):" + inUserRoleType);
        }
        /// <summary>
        /// Validates user remarks through their checker and returns the checker's output.
        /// </summary>
        public static string CheckUserRemarks(string inUserRemarks)
        {
            string tCheckUserRemarks;
            Bridge.Common.Code_WebUserRemarks.CheckResultCode tCheckUserRemarksResult = Bridge.Common.Code_WebUserRemarks.Check(inUserRemarks, out tCheckUserRemarks);
            if (tCheckUserRemarksResult != Bridge.Common.Code_WebUserRemarks.CheckResultCode.OK)
            {
                throw new JsonCheckException("Invalid UserRemarks(" + tCheckUserRemarksResult + "):" + inUserRemarks);
            }
            return tCheckUserRemarks;
        }
        /// <summary>
        /// The message carries only the result code, leaving the password out of the exception
        /// text.
        /// </summary>
        public static string CheckUserPassword(string inUserPassword)
        {
            string tCheckUserPassword;
            Bridge.Common.Code_WebUserPassword.CheckResultCode tCheckUserPasswordResult = Bridge.Common.Code_WebUserPassword.Check(inUserPassword, out tCheckUserPassword);
            if (tCheckUserPasswordResult != Bridge.Common.Code_WebUserPassword.CheckResultCode.OK)
            {
                throw new JsonCheckException("Invalid UserPassword(" + tCheckUserPasswordResult);
            }
            return tCheckUserPassword;
        }
        /// <summary>
        /// Validates the list of owner codes a user may access. Null gives an empty array with no
        /// role check. An empty array is refused only for Controller. A non-empty list is refused
        /// for FullController, Sales and EnterpriseAdmin, and otherwise each entry is validated,
        /// sorted and checked for duplicates.
        /// </summary>
        public static string[] CheckAllowOwnerCDs(string[] inAllowOwnerCDs, UserRoleTypeCode inUserRoleType, bool inAllowAutoCD)
        {
            if (inAllowOwnerCDs == null)
            {
                return new string[0];
            }
            if (inAllowOwnerCDs.Length == 0)
            {
                if (inUserRoleType == UserRoleTypeCode.Controller)
                {
                    throw new JsonCheckException("AllowOwnerCDs Not Specified (Role:" + inUserRoleType.ToString() + ")");
                }
                return new string[0];
            }
            if (inUserRoleType == UserRoleTypeCode.FullController)
            {
                throw new JsonCheckException("AllowOwnerCDs Specified (Role:" + inUserRoleType.ToString() + ")");
            }
            if (inUserRoleType == UserRoleTypeCode.Sales)
            {
                throw new JsonCheckException("AllowOwnerCDs Specified (Role:" + inUserRoleType.ToString() + ")");
            }
            if (inUserRoleType == UserRoleTypeCode.EnterpriseAdmin)
            {
                throw new JsonCheckException("AllowOwnerCDs Specified (Role:" + inUserRoleType.ToString() + ")");
            }
            List<string> tOwnerCDList = new List<string>();
            foreach (var tOwnerCD in inAllowOwnerCDs)
            {
                // Each entry goes through CheckOwnerCD, so one bad code aborts the whole list. The
                // later duplicate check compares these checked values, not the raw input.
                tOwnerCDList.Add(CheckOwnerCD(tOwnerCD, inAllowAutoCD));
            }
            // Sorting puts equal codes side by side, so one pass over neighbours finds duplicates.
            // For example, {"B","A","B"} sorts to {"A","B","B"} and fails at i = 2. The returned
            // array is in sorted order, not input order.
            tOwnerCDList.Sort(string.Compare);
            for (int i = 1; i < tOwnerCDList.Count; i++)
            {
                if (tOwnerCDList[i - 1] == tOwnerCDList[i])
                {
                    throw new JsonCheckException("AllowOwnerCDs Duplicated (OwnerCD:" + tOwnerCDList[i] + ")");
                }
            }
            return tOwnerCDList.ToArray();
        }
        /// <summary>
        /// Only the Sales role is barred from API access; for any other role the flag is returned
        /// unchanged.
        /// </summary>
        public static bool CheckAllowAPI(bool inAllowAPI, UserRoleTypeCode inUserRoleType)
        {
            if (inUserRoleType == UserRoleTypeCode.Sales)
            {
                if (inAllowAPI == true)
                {
                    throw new JsonCheckException("AllowAPI Specified (Role:" + inUserRoleType.ToString() + ")");
                }
            }
            return inAllowAPI;
        }
        /// <summary>
        /// A missing value means false. A true value requires API access, so true with inAllowAPI
        /// false throws, while false is always accepted.
        /// </summary>
        public static bool CheckAllowDTSUpload(bool inAllowAPI, bool? inAllowDTSUpload)
        {
            if (inAllowDTSUpload.HasValue == false)
            {
                return false;
            }
            bool tAllowDTSUpload = inAllowDTSUpload.Value;
            if (tAllowDTSUpload == true && inAllowAPI == false)
            {
                throw new JsonCheckException("AllowDTSUpload Specified (AllowAPI:false)");
            }
            return tAllowDTSUpload;
        }
        /// <summary>
        /// Same rule as CheckAllowDTSUpload: a missing value means false, and true is accepted only
        /// when API access is on.
        /// </summary>
        public static bool CheckAllowDTSDownload(bool inAllowAPI, bool? inAllowDTSDownload)
        {
            if (inAllowDTSDownload.HasValue == false)
            {
                return false;
            }
            bool tAllowDTSDownload = inAllowDTSDownload.Value;
            if (tAllowDTSDownload == true && inAllowAPI == false)
            {
                throw new JsonCheckException("AllowDTSDownload Specified (AllowAPI:false)");
            }
            return tAllowDTSDownload;
        }
        /// <summary>
        /// A missing value means false. Forcing two-factor authentication is refused for a user who
        /// cannot log in on the web.
        /// </summary>
        public static bool CheckForceTwoFactorAuth(bool inAllowWebLogin, bool? inForceTwoFactorAuth)
        {
            if (inForceTwoFactorAuth.HasValue == false)
            {
                return false;
            }
            bool tForceTwoFactorAuth = inForceTwoFactorAuth.Value;
            if (tForceTwoFactorAuth == true && inAllowWebLogin == false)
            {
                throw new JsonCheckException("ForceTwoFactorAuth Specified (AllowWebLogin:false)");
            }
            return tForceTwoFactorAuth;
        }
        /// <summary>
        /// An explicit false is refused for EnterpriseAdmin and Sales, which must see billing
        /// information. A missing value returns false without any role check, so those roles can
        /// still end up with false when the value is omitted.
        /// </summary>
        public static bool CheckAllowViewBillingInfo(bool? inAllowViewBillingInfo, UserRoleTypeCode inUserRoleType)
        {
            if (inAllowViewBillingInfo.HasValue == false)
            {
                return false;
            }
            bool tAllowViewBillingInfo = inAllowViewBillingInfo.Value;
            if (tAllowViewBillingInfo == false)
            {
                if (inUserRoleType == UserRoleTypeCode.EnterpriseAdmin)
                {
                    throw new JsonCheckException("AllowViewBillingInfo Not Specified (Role:EnterpriseAdmin)");
                }
                if (inUserRoleType == UserRoleTypeCode.Sales)
                {
                    throw new JsonCheckException("AllowViewBillingInfo Not Specified (Role:Sales)");
                }
            }
            return tAllowViewBillingInfo;
        }
        public static string CheckNewPrimaryOwnerID(string inGUID)
        {
            string tGUID;
            // Null is mapped to string.Empty so the GUID checker always gets a non-null string;
            // whether empty is accepted is decided by that checker.
            if (string.IsNullOrEmpty(inGUID) == true)
            {
                tGUID = string.Empty;
            }
            else
            {
                tGUID = inGUID;
            }
            if (Bridge.Common.GUID.CheckGUIDString_UnFormat(tGUID) == false)
            {
                throw new JsonCheckException("Invalid NewPrimaryOwnerID:" + tGUID);
            }
            return tGUID;
        }
        /// <summary>
        /// Format check, then a configuration check of the normalized number. Only the CountryCode
        /// result from the configuration check is rejected; any other result lets the number
        /// through.
        /// </summary>
        public static string CheckPhoneNumber(string inPhoneNumber)
        {
            string tCheckPhoneNumber;
            Bridge.Common.Code_PhoneNumber.CheckResultCode tCheckPhoneNumberResult = Bridge.Common.Code_PhoneNumber.Check(inPhoneNumber, out tCheckPhoneNumber);
            if (tCheckPhoneNumberResult != Bridge.Common.Code_PhoneNumber.CheckResultCode.OK)
            {
                throw new JsonCheckException("Invalid Phone(" + tCheckPhoneNumberResult + "):" + inPhoneNumber);
            }
            if (Central.INISystemValues.GetInstance().CheckPhoneNumber(tCheckPhoneNumber) == PhoneCheckResultCode.CountryCode)
            {
                throw new JsonCheckException("Invalid Phone(Country Code):" + inPhoneNumber);
            }
            return tCheckPhoneNumber;
        }
        /// <summary>
        /// Both bounds are inclusive: a value equal to the configured minimum or maximum passes.
        /// Nothing is returned, so the caller keeps its own value.
        /// </summary>
        public static void CheckCallTimeoutSeconds(int inCallTimeoutSeconds)
        {
            Central.INISystemValues tINISystemValues = Central.INISystemValues.GetInstance();
            if (inCallTimeoutSeconds < tINISystemValues.Twilio_CallTimeoutSeconds_Minimum)
            {
                throw new JsonCheckException("Invalid CallTimeout(Minimum Error)");
            }
            if (inCallTimeoutSeconds > tINISystemValues.Twilio_CallTimeoutSeconds_Maximum)
            {
                throw new JsonCheckException("Invalid CallTimeout(Maximum Error)");
            }
        }
        /// <summary>
        /// Rejects integers that are not PhoneNumberActionCode members and returns the value
        /// unchanged.
        /// </summary>
        public static PhoneNumberActionCode CheckPhoneNumberAction(PhoneNumberActionCode inPhoneNumberAction)
        {
            int tPhoneNumberAction = (int)inPhoneNumberAction;
            if (Bridge.Common.EnumMethod.IsDefined_Number<PhoneNumberActionCode>(tPhoneNumberAction) == false)
            {
                throw new JsonCheckException("Invalid PhoneNumberAction(Not Define):" + tPhoneNumberAction);
            }
            return inPhoneNumberAction;
        }
        /// <summary>
        /// Validates a node code through its checker and returns the checker's output.
        /// </summary>
        public static string CheckNodeCD(string inNodeCD)
        {
            string tCheckNodeCD;
            Bridge.Common.Code_NodeCD.CheckResultCode tCheckNodeCDResult = Bridge.Common.Code_NodeCD.Check(inNodeCD, out tCheckNodeCD);
            if (tCheckNodeCDResult != Bridge.Common.Code_NodeCD.CheckResultCode.OK)
            {
                throw new JsonCheckException("Invalid NodeCD(" + tCheckNodeCDResult + "):" + inNodeCD);
            }
            return tCheckNodeCD;
        }
        /// <summary>
        /// Validates a node name through its checker and returns the checker's output.
        /// </summary>
        public static string CheckNodeName(string inNodeName)
        {
            string tCheckNodeName;
            Bridge.Common.Code_NodeName.CheckResultCode tCheckNodeNameResult = Bridge.Common.Code_NodeName.Check(inNodeName, out tCheckNodeName);
            if (tCheckNodeNameResult != Bridge.Common.Code_NodeName.CheckResultCode.OK)
            {
                throw new JsonCheckException("Invalid NodeName(" + tCheckNodeNameResult + "):" + inNodeName);
            }
            return tCheckNodeName;
        }
        /// <summary>
        /// Rejects integers that are not NodeTypeCode members; the node-type rules in later methods
        /// assume this check has already passed.
        /// </summary>
        public static NodeTypeCode CheckNodeType(NodeTypeCode inNodeType)
        {
            int tNodeType = (int)inNodeType;
            if (Bridge.Common.EnumMethod.IsDefined_Number<NodeTypeCode>(tNodeType) == false)
            {
                throw new JsonCheckException("Invalid NodeType(Not Define):" + tNodeType);
            }
            return inNodeType;
        }
        /// <summary>
        /// NetworkDevice and SQLAzure nodes must have cloud type None, and Linux may not be
        /// AzurePaaS. Every other node and cloud pair that is defined is accepted.
        /// </summary>
        public static CloudTypeCode CheckCloudType(NodeTypeCode inNodeType, CloudTypeCode inCloudType)
        {
            int tCloudType = (int)inCloudType;
            if (Bridge.Common.EnumMethod.IsDefined_Number<CloudTypeCode>(tCloudType) == false)
            {
                throw new JsonCheckException("Invalid CloudType(Not Define):" + tCloudType);
            }
            if (inNodeType == NodeTypeCode.NetworkDevice)
            {
                if (inCloudType != CloudTypeCode.None)
                {
                    throw new JsonCheckException("Invalid CloudType(Not Allowed):" + tCloudType);
                }
            }
            else if (inNodeType == NodeTypeCode.SQLAzure)
            {
                if (inCloudType != CloudTypeCode.None)
                {
                    throw new JsonCheckException("Invalid CloudType(Not Allowed):" + tCloudType);
                }
            }
            else if (inNodeType == NodeTypeCode.Linux && inCloudType == CloudTypeCode.AzurePaaS)
            {
                throw new JsonCheckException("Invalid CloudType(Not Allowed):" + tCloudType);
            }
            return inCloudType;
        }
        /// <summary>
        /// For NetworkDevice and SQLAzure the sub-type must be None. For every other node type the
        /// sub-type is required exactly when the cloud type is None. For example, Windows with
        /// cloud None and sub-type None throws, and Windows with a cloud type and a non-None
        /// sub-type also throws.
        /// </summary>
        public static CloudSubTypeCode CheckCloudSubType(NodeTypeCode inNodeType, CloudTypeCode inCloudType, CloudSubTypeCode inCloudSubType)
        {
            int tCloudSubType = (int)inCloudSubType;
            if (Bridge.Common.EnumMethod.IsDefined_Number<CloudSubTypeCode>(tCloudSubType) == false)
            {
                throw new JsonCheckException("Invalid CloudSubType(Not Define):" + tCloudSubType);
            }
            if (inNodeType == NodeTypeCode.NetworkDevice)
            {
                if (inCloudSubType != CloudSubTypeCode.None)
                {
                    throw new JsonCheckException("Invalid CloudSubType(Not Allowed):" + tCloudSubType);
                }
            }
            else if (inNodeType == NodeTypeCode.SQLAzure)
            {
                if (inCloudSubType != CloudSubTypeCode.None)
                {
                    throw new JsonCheckException("Invalid CloudSubType(Not Allowed):" + tCloudSubType);
                }
            }
            else if (inCloudType == CloudTypeCode.None)
            {
                if (inCloudSubType == CloudSubTypeCode.None)
                {
                    throw new JsonCheckException("Invalid CloudSubType(Not Allowed):" + tCloudSubType);
                }
            }
            else
            {
                if (inCloudSubType != CloudSubTypeCode.None)
                {
                    throw new JsonCheckException("Invalid CloudSubType(Not Allowed):" + tCloudSubType);
                }
            }
            return inCloudSubType;
        }
        /// <summary>
        /// Two independent rules: Multi is allowed only for Windows and Linux, and AzurePaaS
        /// requires Multi. A node type other than Windows or Linux with AzurePaaS therefore fails
        /// whatever the instance type.
        /// </summary>
        public static InstanceTypeCode CheckInstanceType(NodeTypeCode inNodeType, CloudTypeCode inCloudType, InstanceTypeCode inInstanceType)
        {
            int tInstanceType = (int)inInstanceType;
            if (Bridge.Common.EnumMethod.IsDefined_Number<InstanceTypeCode>(tInstanceType) == false)
            {
                throw new JsonCheckException("Invalid InstanceType(Not Define):" + tInstanceType);
            }
            // Windows and Linux leave the switch with no instance rule; every other node type is
            // only barred from Multi.
            switch (inNodeType)
            {
                case NodeTypeCode.Windows:
                case NodeTypeCode.Linux:
                    {
                        break;
                    }
                default:
                    {
                        if (inInstanceType == InstanceTypeCode.Multi)
                        {
                            throw new JsonCheckException("Invalid InstanceType(Not Allowed):" + tInstanceType);
                        }
                        break;
                    }
            }
            if (inCloudType == CloudTypeCode.AzurePaaS)
            {
                if (inInstanceType != InstanceTypeCode.Multi)
                {
                    throw new JsonCheckException("Invalid InstanceType(Not Allowed):" + tInstanceType);
                }
            }
            return inInstanceType;
        }
        /// <summary>
        /// With statistics on, the day count must be one the system configuration lists as allowed.
        /// With statistics off it must be exactly 0. The value is returned unchanged.
        /// </summary>
        public static int CheckLimitDays(bool inAllowStatistics, int inLimitDays)
        {
            if (inAllowStatistics == true)
            {
                if (Central.INISystemValues.GetInstance().Check_Node_Allows_StatisticsLimitDays(inLimitDays) == false)
                {
                    throw new JsonCheckException("Invalid LimitDays(Not Define):" + inLimitDays);
                }
            }
            else
            {
                if (inLimitDays != 0)
                {
                    throw new JsonCheckException("Invalid LimitDays(Not Allowed):" + inLimitDays);
                }
            }
            return inLimitDays;
        }
        /// <summary>
        /// Works out the endpoint limits. In separate mode the ping, HTTP and TCP-port limits are
        /// each validated and the total is their sum; otherwise one endpoint number is validated
        /// and copied to all three outputs. The total must then be non-zero for NetworkDevice and
        /// zero for SQLAzure.
        /// </summary>
        public static void CheckEndpointNumber(Central.INIOwnerAttribute inINIOwnerAttribute, NodeTypeCode inNodeType, int inEndpointNumber, int inPingWatchMaxNumber, int inHttpWatchMaxNumber, int inTCPPortWatchMaxNumber, out int outEndpointNumber, out int outPingWatchMaxNumber, out int outHttpWatchMaxNumber, out int outTCPPortWatchMaxNumber)
        {
            if (inINIOwnerAttribute.UseControlEndpointSeparate == true)
            {
                if (doCheck_Node_Allows_EndpointWatchNumber(inPingWatchMaxNumber) == false)
                {
                    throw new JsonCheckException("Invalid PingWatchMaxNumber(Not Define):" + inPingWatchMaxNumber);
                }
                if (doCheck_Node_Allows_EndpointWatchNumber(inHttpWatchMaxNumber) == false)
                {
                    throw new JsonCheckException("Invalid HttpWatchMaxNumber(Not Define):" + inHttpWatchMaxNumber);
                }
                if (doCheck_Node_Allows_EndpointWatchNumber(inTCPPortWatchMaxNumber) == false)
                {
                    throw new JsonCheckException("Invalid TCPPortWatchMaxNumber(Not Define):" + inTCPPortWatchMaxNumber);
                }
                outPingWatchMaxNumber = inPingWatchMaxNumber;
                outHttpWatchMaxNumber = inHttpWatchMaxNumber;
                outTCPPortWatchMaxNumber = inTCPPortWatchMaxNumber;
                // For example, ping 5, HTTP 10 and TCP 0 give a total of 15; the unused
                // inEndpointNumber is ignored in this mode.
                outEndpointNumber = outPingWatchMaxNumber + outHttpWatchMaxNumber + outTCPPortWatchMaxNumber;
            }
            else
            {
                if (doCheck_Node_Allows_EndpointWatchNumber(inEndpointNumber) == false)
                {
                    throw new JsonCheckException("Invalid EndpointNumber(Not Define):" + inEndpointNumber);
                }
                outEndpointNumber = inEndpointNumber;
                // The shared number becomes each per-kind limit, so an input of 20 yields 20 for
                // ping, HTTP and TCP alike, and a total of 20.
                outPingWatchMaxNumber = inEndpointNumber;
                outHttpWatchMaxNumber = inEndpointNumber;
                outTCPPortWatchMaxNumber = inEndpointNumber;
            }
            // This test uses the worked-out total, so in separate mode a NetworkDevice needs at
            // least one non-zero per-kind limit.
            if (outEndpointNumber == 0)
            {
                if (inNodeType == NodeTypeCode.NetworkDevice)
                {
                    throw new JsonCheckException("Invalid EndpointNumber(Required)");
                }
            }
            else
            {
                if (inNodeType == NodeTypeCode.SQLAzure)
                {
                    throw new JsonCheckException("Invalid EndpointNumber(Not Allowed)");
                }
            }
        }
        /// <summary>
        /// Zero always passes and means no endpoints; any other value must be one the system
        /// configuration allows.
        /// </summary>
        private static bool doCheck_Node_Allows_EndpointWatchNumber(int inEndpointNumber)
        {
            if (inEndpointNumber == 0)
            {
                return true;
            }
            if (Central.INISystemValues.GetInstance().Check_Node_Allows_EndpointWatchNumber(inEndpointNumber) == false)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// A false flag is always accepted and returned as false. True requires a Windows or Linux
        /// node that is not a Multi instance and whose cloud type is AmazonEC2; every other
        /// combination throws.
        /// </summary>
        public static bool CheckAllowAPIWatch(NodeTypeCode inNodeType, CloudTypeCode inCloudType, InstanceTypeCode inInstanceType, bool inAllowAPIWatch)
        {
            if (inAllowAPIWatch == false)
            {
                return false;
            }
            switch (inNodeType)
            {
                case NodeTypeCode.Windows:
                case NodeTypeCode.Linux:
                    {
                        if (inInstanceType == InstanceTypeCode.Multi)
                        {
                            throw new JsonCheckException("Invalid AllowAPIWatch(InstanceType Not Allowed):" + inAllowAPIWatch);
                        }
                        if (inCloudType != CloudTypeCode.AmazonEC2)
                        {
                            throw new JsonCheckException("Invalid AllowAPIWatch(CloudType Not Allowed):" + inAllowAPIWatch);
                        }
                        return inAllowAPIWatch;
                    }
            }
            throw new JsonCheckException("Invalid AllowAPIWatch(NodeType Not Allowed):" + inAllowAPIWatch);
        }
        /// <summary>
        /// When the owner attribute does not control agent watch, the request is ignored and the
        /// result follows the node type: true for Windows or Linux, false for others. When it does
        /// control it, false is kept, and true is allowed only for Windows or Linux, with other
        /// node types throwing.
        /// </summary>
        public static bool CheckAllowAgent(Central.INIOwnerAttribute inINIOwnerAttribute, NodeTypeCode inNodeType, bool inAllowAgent)
        {
            if (inINIOwnerAttribute.UseControlAgentWatch == false)
            {
                if (inNodeType == NodeTypeCode.Windows)
                {
                    return true;
                }
                if (inNodeType == NodeTypeCode.Linux)
                {
                    return true;
                }
                return false;
            }
            if (inAllowAgent == false)
            {
                return false;
            }
            switch (inNodeType)
            {
                case NodeTypeCode.Windows:
                case NodeTypeCode.Linux:
                    {
                        return true;
                    }
            }
            throw new JsonCheckException("Invalid AllowAgent(Not Allowed):" + inAllowAgent);
        }
        /// <summary>
        /// When the owner attribute does not control node phone calls, calls are always enabled
        /// whatever was requested; otherwise the requested flag is used.
        /// </summary>
        public static bool CheckAllowPhoneCall_Node(Central.INIOwnerAttribute inINIOwnerAttribute, bool inAllowPhoneCall)
        {
            if (inINIOwnerAttribute.UseControlCallPhoneNode == false)
            {
                return true;
            }
            return inAllowPhoneCall;
        }
        /// <summary>
        /// False is always accepted. True is allowed only for Windows and Linux nodes.
        /// </summary>
        public static bool CheckUseHeartBeatWatch(NodeTypeCode inNodeType, CloudTypeCode inCloudType, bool inUseHeartBeatWatch)
        {
            if (inUseHeartBeatWatch == false)
            {
                return false;
            }
            switch (inNodeType)
            {
                case NodeTypeCode.Windows:
                case NodeTypeCode.Linux:
                    {
                        return inUseHeartBeatWatch;
                    }
            }
            throw new JsonCheckException("Invalid UseHeartBeatWatch(Not Allowed):" + inUseHeartBeatWatch);
        }
        /// <summary>
        /// A timeout of 0 means unset and is refused only when heartbeat watch is on. A non-zero
        /// timeout must pass the owner-specific range and step check and belongs only to Windows or
        /// Linux. A non-zero value with watch off is still validated and returned.
        /// </summary>
        public static int CheckHeartBeatWatchTimeout(Central.TBLOwner inTBLOwner, NodeTypeCode inNodeType, CloudTypeCode inCloudType, bool inUseHeartBeatWatch, int inHeartBeatWatchTimeout)
        {
            if (inHeartBeatWatchTimeout == 0)
            {
                if (inUseHeartBeatWatch == true)
                {
                    throw new JsonCheckException("Invalid HeartBeatWatchTimeout(Required):" + inHeartBeatWatchTimeout);
                }
                return 0;
            }
            // The range check runs before the node-type check, so an out-of-range value on a
            // NetworkDevice reports the range failure first.
            if (doCheckHeartBeatTimeout(inTBLOwner, inHeartBeatWatchTimeout) == false)
            {
                throw new JsonCheckException("Invalid HeartBeatWatchTimeout:" + inHeartBeatWatchTimeout);
            }
            switch (inNodeType)
            {
                case NodeTypeCode.Windows:
                case NodeTypeCode.Linux:
                    {
                        return inHeartBeatWatchTimeout;
                    }
            }
            throw new JsonCheckException("Invalid HeartBeatWatchTimeout(Not Allowed):" + inHeartBeatWatchTimeout);
        }
        /// <summary>
        /// The lower bound comes from the per-owner value looked up by the owner's code, while the
        /// upper bound and step are fixed. For example, with an owner minimum of 10, a value of 25
        /// passes, 27 fails the step, and 5 fails the minimum.
        /// </summary>
        private static bool doCheckHeartBeatTimeout(Central.TBLOwner inTBLOwner, int inTimeout)
        {
            Bridge.Common.UCSOwnerValue tUCSOwnerValue = Bridge.Common.INIRefreshValues.INIInstance.GetUCSOwnerValue(inTBLOwner.OwnerCD);
            if (inTimeout < tUCSOwnerValue.MinimumHeartBeatWatchMunutes)
            {
                return false;
            }
            if (inTimeout > 1440) // 最大 1日間
            {
                return false;
            }
            if (inTimeout % 5 != 0) // 5分単位
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns the flag unchanged; unlike CheckUseHeartBeatWatch, no node-type rule is applied
        /// here.
        /// </summary>
        public static bool CheckUseHeartBeatRepeat(NodeTypeCode inNodeType, CloudTypeCode inCloudType, bool inUseHeartBeatWatch, bool inUseHeartBeatRepeat)
        {
            if (inUseHeartBeatRepeat == false)
            {
                return false;
            }
            return inUseHeartBeatRepeat;
        }
        /// <summary>
        /// Same structure as CheckHeartBeatWatchTimeout, but with a fixed minimum instead of the
        /// owner-specific one: 0 is allowed unless repeat is on, and a non-zero value must pass the
        /// range and step check and belong to a Windows or Linux node.
        /// </summary>
        public static int CheckHeartBeatRepeatTimeout(NodeTypeCode inNodeType, CloudTypeCode inCloudType, bool inUseHeartBeatRepeat, int inHeartBeatRepeatTimeout)
        {
            if (inHeartBeatRepeatTimeout == 0)
            {
                if (inUseHeartBeatRepeat == true)
                {
                    throw new JsonCheckException("Invalid HeartBeatRepeatTimeout(Required):" + inHeartBeatRepeatTimeout);
                }
                return 0;
            }
            if (doCheckHeartBeatRepeatTimeout(inHeartBeatRepeatTimeout) == false)
            {
                throw new JsonCheckException("Invalid HeartBeatRepeatTimeout:" + inHeartBeatRepeatTimeout);
            }
            switch (inNodeType)
            {
                case NodeTypeCode.Windows:
                case NodeTypeCode.Linux:
                    {
                        return inHeartBeatRepeatTimeout;
                    }
            }
            throw new JsonCheckException("Invalid HeartBeatRepeatTimeout(Not Allowed):" + inHeartBeatRepeatTimeout);
        }
        /// <summary>
        /// Accepts 15 to 1440 in steps of 5. For example, 15 and 1440 pass, 10 is below the
        /// minimum, 1445 is above the maximum, and 17 is not a multiple of 5.
        /// </summary>
        private static bool doCheckHeartBeatRepeatTimeout(int inTimeout)
        {
            if (inTimeout < 15) // 最低 15分
            {
                return false;
            }
            if (inTimeout > 1440) // 最大 1日間
            {
                return false;
            }
            if (inTimeout % 5 != 0) // 5分単位
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Rejects integers that are not SystemMessageVersionCode members and returns the value
        /// unchanged.
        /// </summary>
        public static Common.SystemMessageVersionCode CheckSystemMessageVersion(Common.SystemMessageVersionCode inSystemMessageVersion)
        {
            int tSystemMessageVersion = (int)inSystemMessageVersion;
            if (Bridge.Common.EnumMethod.IsDefined_Number<Common.SystemMessageVersionCode>(tSystemMessageVersion) == false)
            {
                throw new JsonCheckException("Invalid SystemMessageVersion:" + tSystemMessageVersion);
            }
            return inSystemMessageVersion;
        }
        /// <summary>
        /// The whole name must be 1 to 50 characters from the listed set, because the pattern is
        /// anchored at both ends. The input is returned as given, without normalization.
        /// </summary>
        public static string CheckHostName(string inHostName)
        {
            if (Bridge.Common.CheckMethod.RegularExpression(inHostName, "^[-._#0-9a-z]{1,50}$", true) == false)
            {
                throw new JsonCheckException("Invalid HostName:" + inHostName);
            }
            return inHostName;
        }
        /// <summary>
        /// Only confirms that the integer maps to a MessageTypeCode member; nothing is returned.
        /// </summary>
        public static void CheckMessageType(MessageTypeCode inMessageType)
        {
            int tMessageType = (int)inMessageType;
            if (Bridge.Common.EnumMethod.IsDefined_Number<MessageTypeCode>(tMessageType) == false)
            {
                throw new JsonCheckException("Invalid MessageType:" + tMessageType);
            }
        }
        /// <summary>
        /// Returns the subject with line breaks and tabs removed and the ends trimmed, and refuses
        /// it if nothing is left.
        /// </summary>
        public static string CheckSubject(string inSubject)
        {
            string tSubject = doShrinkMessage(inSubject);
            if (tSubject.Length == 0)
            {
                throw new JsonCheckException("Subject is Empty");
            }
            return tSubject;
        }
        /// <summary>
        /// Removes every CR, LF and tab anywhere in the text, not just at the ends, then trims. For
        /// example, "  Hi\r\nthere\t " becomes "Hithere". A null message throws
        /// NullReferenceException.
        /// </summary>
        private static string doShrinkMessage(string inMessage)
        {
            return inMessage.Replace(Environment.NewLine, string.Empty).Replace("\r", string.Empty).Replace("\n", string.Empty).Replace("\t", string.Empty).Trim();
        }
        /// <summary>
        /// Only tests whether the body has any content once shrunk; the caller keeps the original
        /// body, with its line breaks intact.
        /// </summary>
        public static void CheckBody(string inBody)
        {
            if (doShrinkMessage(inBody).Length == 0)
            {
                throw new JsonCheckException("Body is Empty");
            }
        }
        /// <summary>
        /// The message code must be well formed, must be of the HighRipString or Standard kind, and
        /// must resolve to a message resource. Any other kind throws "Not Allowed MessageType" even
        /// when it is well formed.
        /// </summary>
        public static string CheckMessageCustomize_MessageCD(string inMessageCD)
        {
            string tCheckMessageCD = null;
            // Both outputs are passed by ref, so they are given starting values here; the checker
            // fills them.
            Bridge.Common.Code_MessageCD.MessageCDTypeCode tMessageCDType = default(Bridge.Common.Code_MessageCD.MessageCDTypeCode);
            Bridge.Common.Code_MessageCD.CheckResultCode tCheckResult = Bridge.Common.Code_MessageCD.Check(inMessageCD, ref tCheckMessageCD, ref tMessageCDType);
            if (tCheckResult != Bridge.Common.Code_MessageCD.CheckResultCode.OK)
            {
                throw new JsonCheckException("Invalid MessageCD(" + tCheckResult + "):" + inMessageCD);
            }
            switch (tMessageCDType)
            {
                case Bridge.Common.Code_MessageCD.MessageCDTypeCode.HighRipString:
                case Bridge.Common.Code_MessageCD.MessageCDTypeCode.Standard:
                    {
                        // The resource lookup uses the normalized code returned by the checker.
                        if (Resource.MessageResource.GetMessageResource(tCheckMessageCD) == null)
                        {
                            throw new JsonCheckException("Invalid MessageCD(Not Found):" + inMessageCD);
                        }
                        return tCheckMessageCD;
                    }
            }
            throw new JsonCheckException("Invalid MessageCD(Not Allowed MessageType):" + inMessageCD);
        }
        /// <summary>
        /// Unlike CheckSubject, this relies on the subject checker alone and does not remove line
        /// breaks.
        /// </summary>
        public static string CheckMessageCustomize_Subject(string inSubject)
        {
            string tCheckSubject;
            Bridge.Common.Code_Message_Subject.CheckResultCode tCheckSubjectResult = Bridge.Common.Code_Message_Subject.Check(inSubject, out tCheckSubject);
            if (tCheckSubjectResult != Bridge.Common.Code_Message_Subject.CheckResultCode.OK)
            {
                throw new JsonCheckException("Invalid Subject(" + tCheckSubjectResult + "):" + inSubject);
            }
            return tCheckSubject;
        }
        /// <summary>
        /// Validates a customized message body through its checker and returns the checker's
        /// output; no line breaks are removed here.
        /// </summary>
        public static string CheckMessageCustomize_Body(string inBody)
        {
            string tCheckBody;
            Bridge.Common.Code_Message_Body.CheckResultCode tCheckBodyResult = Bridge.Common.Code_Message_Body.Check(inBody, out tCheckBody);
            if (tCheckBodyResult != Bridge.Common.Code_Message_Body.CheckResultCode.OK)
            {
                throw new JsonCheckException("Invalid Body(" + tCheckBodyResult + "):" + inBody);
            }
            return tCheckBody;
        }
        /// <summary>
        /// Validates a certificate name through its checker and returns the checker's output.
        /// </summary>
        public static string CheckAWSCertificateName(string inCertificateName)
        {
            string tCheckCertificateName;
            Bridge.Common.Code_AWSCertificateName.CheckResultCode tCheckCertificateNameResult = Bridge.Common.Code_AWSCertificateName.Check(inCertificateName, out tCheckCertificateName);
            if (tCheckCertificateNameResult != Bridge.Common.Code_AWSCertificateName.CheckResultCode.OK)
            {
                throw new JsonCheckException("Invalid CertificateName(" + tCheckCertificateNameResult + "):" + inCertificateName);
            }
            return tCheckCertificateName;
        }
        /// <summary>
        /// The access key itself appears in the exception message; the secret key and password
        /// checks below leave their values out.
        /// </summary>
        public static string CheckAWSAccessKey(string inAccessKey)
        {
            string tCheckAccessKey;
            Bridge.Common.Code_AWSAccessKey.CheckResultCode tCheckAccessKeyResult = Bridge.Common.Code_AWSAccessKey.Check(inAccessKey, out tCheckAccessKey);
            if (tCheckAccessKeyResult != Bridge.Common.Code_AWSAccessKey.CheckResultCode.OK)
            {
                throw new JsonCheckException("Invalid AccessKey(" + tCheckAccessKeyResult + "):" + inAccessKey);
            }
            return tCheckAccessKey;
        }
        /// <summary>
        /// Only the result code goes into the message, so the secret never reaches exception text
        /// or logs built from it.
        /// </summary>
        public static string CheckAWSSecretAccessKey(string inSecretAccessKey)
        {
            string tCheckSecretAccessKey;
            Bridge.Common.Code_AWSSecretAccessKey.CheckResultCode tCheckSecretAccessKeyResult = Bridge.Common.Code_AWSSecretAccessKey.Check(inSecretAccessKey, out tCheckSecretAccessKey);
            if (tCheckSecretAccessKeyResult != Bridge.Common.Code_AWSSecretAccessKey.CheckResultCode.OK)
            {
                throw new JsonCheckException("Invalid SecretAccessKey(" + tCheckSecretAccessKeyResult + ")");
            }
            return tCheckSecretAccessKey;
        }
        /// <summary>
        /// As with the secret key, the password is left out of the message.
        /// </summary>
        public static string CheckAWSCredentialPassword(string inCredentialPassword)
        {
            string tCheckCredentialPassword;
            Bridge.Common.Code_AWSCredentialPassword.CheckResultCode tCheckCredentialPasswordResult = Bridge.Common.Code_AWSCredentialPassword.Check(inCredentialPassword, out tCheckCredentialPassword);
            if (tCheckCredentialPasswordResult != Bridge.Common.Code_AWSCredentialPassword.CheckResultCode.OK)
            {
                throw new JsonCheckException("Invalid CredentialPassword(" + tCheckCredentialPasswordResult + ")");
            }
            return tCheckCredentialPassword;
        }
        /// <summary>
        /// Validates a display name through its checker; the rejected value is included in the
        /// message.
        /// </summary>
        public static string CheckAzureDisplayName(string inDisplayName)
        {
            string tCheckDisplayName;
            Bridge.Common.Code_AzureDisplayName.CheckResultCode tCheckDisplayNameResult = Bridge.Common.Code_AzureDisplayName.Check(inDisplayName, out tCheckDisplayName);
            if (tCheckDisplayNameResult != Bridge.Common.Code_AzureDisplayName.CheckResultCode.OK)
            {
                throw new JsonCheckException("Invalid DisplayName(" + tCheckDisplayNameResult + "):" + inDisplayName);
            }
            return tCheckDisplayName;
        }
        /// <summary>
        /// Validates an application ID through its checker and returns the checker's output.
        /// </summary>
        public static string CheckAzureApplicationID(string inApplicationID)
        {
            string tCheckApplicationID;
            Bridge.Common.Code_AzureApplicationID.CheckResultCode tCheckApplicationIDResult = Bridge.Common.Code_AzureApplicationID.Check(inApplicationID, out tCheckApplicationID);
            if (tCheckApplicationIDResult != Bridge.Common.Code_AzureApplicationID.CheckResultCode.OK)
            {
                throw new JsonCheckException("Invalid ApplicationID(" + tCheckApplicationIDResult + "):" + inApplicationID);
            }
            return tCheckApplicationID;
        }
        /// <summary>
        /// Validates a directory ID through its checker and returns the checker's output.
        /// </summary>
        public static string CheckAzureDirectoryID(string inDirectoryID)
        {
            string tCheckDirectoryID;
            Bridge.Common.Code_AzureDirectoryID.CheckResultCode tCheckDirectoryIDResult = Bridge.Common.Code_AzureDirectoryID.Check(inDirectoryID, out tCheckDirectoryID);
            if (tCheckDirectoryIDResult != Bridge.Common.Code_AzureDirectoryID.CheckResultCode.OK)
            {
                throw new JsonCheckException("Invalid DirectoryID(" + tCheckDirectoryIDResult + "):" + inDirectoryID);
            }
            return tCheckDirectoryID;
        }
        /// <summary>
        /// Only the result code is reported, keeping the client secret out of the exception text.
        /// </summary>
        public static string CheckAzureClientSecret(string inClientSecret)
        {
            string tCheckClientSecret;
            Bridge.Common.Code_AzureClientSecret.CheckResultCode tCheckClientSecretResult = Bridge.Common.Code_AzureClientSecret.Check(inClientSecret, out tCheckClientSecret);
            if (tCheckClientSecretResult != Bridge.Common.Code_AzureClientSecret.CheckResultCode.OK)
            {
                throw new JsonCheckException("Invalid ClientSecret(" + tCheckClientSecretResult + ")");
            }
            return tCheckClientSecret;
        }
        /// <summary>
        /// Only the result code is reported, keeping the password out of the exception text.
        /// </summary>
        public static string CheckAzureCredentialPassword(string inCredentialPassword)
        {
            string tCheckCredentialPassword;
            Bridge.Common.Code_AzureCredentialPassword.CheckResultCode tCheckCredentialPasswordResult = Bridge.Common.Code_AzureCredentialPassword.Check(inCredentialPassword, out tCheckCredentialPassword);
            if (tCheckCredentialPasswordResult != Bridge.Common.Code_AzureCredentialPassword.CheckResultCode.OK)
            {
                throw new JsonCheckException("Invalid CredentialPassword(" + tCheckCredentialPasswordResult + ")");
            }
            return tCheckCredentialPassword;
        }
        /// <summary>
        /// Unlike most checks here, the failure message leaves out the checker's result code and
        /// gives only the input.
        /// </summary>
        public static string CheckNotificationCD_SendxxxEx(string inNotificationCD)
        {
            string tNotificationCD;
            if (Bridge.Common.Code_MessageCD_SendxxxEx.Check(inNotificationCD, out tNotificationCD) != Bridge.Common.Code_MessageCD_SendxxxEx.CheckResultCode.OK)
            {
                throw new JsonCheckException("Invalid NotificationCD:" + inNotificationCD);
            }
            return tNotificationCD;
        }
        /// <summary>
        /// As with the notification code, the result code is dropped from the message and only the
        /// input is shown.
        /// </summary>
        public static string CheckHookName(string inHookName)
        {
            string tHookName;
            if (Bridge.Common.Code_HookName.Check(inHookName, out tHookName) != Bridge.Common.Code_HookName.CheckResultCode.OK)
            {
                throw new JsonCheckException("Invalid HookName:" + inHookName);
            }
            return tHookName;
        }
        /// <summary>
        /// Rejects integers that are not NotificationTypeCode members and returns the value
        /// unchanged.
        /// </summary>
        public static NotificationTypeCode CheckNotificationType(NotificationTypeCode inNotificationType)
        {
            int tNotificationType = (int)inNotificationType;
            if (Bridge.Common.EnumMethod.IsDefined_Number<NotificationTypeCode>(tNotificationType) == false)
            {
                throw new JsonCheckException("Invalid NotificationType:" + tNotificationType);
            }
            return inNotificationType;
        }
    }
}
