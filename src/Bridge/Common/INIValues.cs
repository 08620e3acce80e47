using System;
using System.Collections.Generic;

namespace lorrevia.com.Bridge.Common
{
    /// <summary>
    /// The central settings, section [Central] of UCS.ini, with one billing attribute a billing
    /// type. GetInstance and INIInstance give the same instance, loaded once.
    /// </summary>
    public class INICentralValues
    {
        private static readonly Lazy<INICentralValues> s_INIInstance = new Lazy<INICentralValues>(() => new INICentralValues(INIFile.Load()));

        public static INICentralValues INIInstance
        {
            get { return s_INIInstance.Value; }
        }

        public static INICentralValues GetInstance()
        {
            return s_INIInstance.Value;
        }

        private INICentralValues(INIFile inINIFile)
        {
            Owner_AllowCostMove = inINIFile.GetBool("Central", "Owner_AllowCostMove");
            Owner_AllowBillingOnline = inINIFile.GetBool("Central", "Owner_AllowBillingOnline");
            Owner_AllowBillingInternal = inINIFile.GetBool("Central", "Owner_AllowBillingInternal");
            Use_App_DepartmentControl = inINIFile.GetBool("Central", "Use_App_DepartmentControl");
            Owner_AllowCostPerson = inINIFile.GetBool("Central", "Owner_AllowCostPerson");
            Owner_CostPerson_MailAddrPattern = inINIFile.GetString("Central", "Owner_CostPerson_MailAddrPattern");
            Owner_BillingAttribute_Online = new INIBillingAttribute(inINIFile, "BillingAttribute:Online");
            Owner_BillingAttribute_Sales = new INIBillingAttribute(inINIFile, "BillingAttribute:Sales");
            Owner_BillingAttribute_Internal = new INIBillingAttribute(inINIFile, "BillingAttribute:Internal");
            Owner_BillingAttribute_Admin = new INIBillingAttribute(inINIFile, "BillingAttribute:Admin");
        }

        public bool Owner_AllowCostMove { get; set; }
        public bool Owner_AllowBillingOnline { get; set; }
        public bool Owner_AllowBillingInternal { get; set; }
        public bool Use_App_DepartmentControl { get; set; }
        public bool Owner_AllowCostPerson { get; set; }
        public string Owner_CostPerson_MailAddrPattern { get; set; }
        public INIBillingAttribute Owner_BillingAttribute_Online { get; set; }
        public INIBillingAttribute Owner_BillingAttribute_Sales { get; set; }
        public INIBillingAttribute Owner_BillingAttribute_Internal { get; set; }
        public INIBillingAttribute Owner_BillingAttribute_Admin { get; set; }
    }

    /// <summary>
    /// The owner rules of one billing type, section [BillingAttribute:type] of UCS.ini.
    /// </summary>
    public class INIBillingAttribute
    {
        internal INIBillingAttribute(INIFile inINIFile, string inSection)
        {
            DateLimitation_1st = inINIFile.GetBool(inSection, "DateLimitation_1st");
            DateLimitation_1st_Trial = inINIFile.GetBool(inSection, "DateLimitation_1st_Trial");
            AllowAutoCD = inINIFile.GetBool(inSection, "AllowAutoCD");
            AutoCD_Prefix = inINIFile.GetString(inSection, "AutoCD_Prefix");
            AutoCD_Prefix_Trial = inINIFile.GetString(inSection, "AutoCD_Prefix_Trial");
            TrialDays = inINIFile.GetInt(inSection, "TrialDays");
        }

        /// <summary>
        /// A charged owner must start on the 1st of a month.
        /// </summary>
        public bool DateLimitation_1st { get; set; }
        /// <summary>
        /// A no-charge (trial) owner must start on the 1st of a month.
        /// </summary>
        public bool DateLimitation_1st_Trial { get; set; }
        public bool AllowAutoCD { get; set; }
        public string AutoCD_Prefix { get; set; }
        public string AutoCD_Prefix_Trial { get; set; }
        /// <summary>
        /// The length of a trial in days; -1, the trial never ends.
        /// </summary>
        public int TrialDays { get; set; }
    }

    /// <summary>
    /// The per-owner settings, sections [UCSOwner:code] of UCS.ini; [UCSOwner:DEFAULT] serves
    /// every owner code without a section.
    /// </summary>
    public class INIRefreshValues
    {
        private const string c_DefaultOwnerCD = "DEFAULT";

        private static readonly Lazy<INIRefreshValues> s_INIInstance = new Lazy<INIRefreshValues>(() => new INIRefreshValues(INIFile.Load()));

        public static INIRefreshValues INIInstance
        {
            get { return s_INIInstance.Value; }
        }

        private readonly Dictionary<string, UCSOwnerValue> m_UCSOwnerValues = new Dictionary<string, UCSOwnerValue>();

        private INIRefreshValues(INIFile inINIFile)
        {
            foreach (string tOwnerCD in inINIFile.GetSectionKeys("UCSOwner"))
            {
                UCSOwnerValue tUCSOwnerValue = new UCSOwnerValue();
                tUCSOwnerValue.MinimumHeartBeatWatchMunutes = inINIFile.GetInt("UCSOwner:" + tOwnerCD, "MinimumHeartBeatWatchMunutes");
                m_UCSOwnerValues[tOwnerCD] = tUCSOwnerValue;
            }
        }

        public UCSOwnerValue GetUCSOwnerValue(string inOwnerCD)
        {
            UCSOwnerValue tUCSOwnerValue;
            if (inOwnerCD != null && m_UCSOwnerValues.TryGetValue(inOwnerCD, out tUCSOwnerValue) == true)
            {
                return tUCSOwnerValue;
            }
            return m_UCSOwnerValues[c_DefaultOwnerCD];
        }
    }

    public class UCSOwnerValue
    {
        /// <summary>
        /// The shortest heartbeat watch timeout, in minutes, that the owner may set.
        /// </summary>
        public int MinimumHeartBeatWatchMunutes { get; set; }
    }
}
