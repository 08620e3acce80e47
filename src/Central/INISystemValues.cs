using System;
using System.Collections.Generic;
using System.Linq;
using lorrevia.com.Bridge.Common;
using lorrevia.com.UCS.Json;

namespace lorrevia.com.UCS.Central
{
    /// <summary>
    /// The system settings: section [System] of UCS.ini and one [OwnerAttribute:code] section an
    /// owner attribute. Loaded once.
    /// </summary>
    public class INISystemValues
    {
        private static readonly Lazy<INISystemValues> s_INIInstance = new Lazy<INISystemValues>(() => new INISystemValues(INIFile.Load()));

        public static INISystemValues GetInstance()
        {
            return s_INIInstance.Value;
        }

        private readonly Dictionary<string, INIOwnerAttribute> m_INIOwnerAttributes = new Dictionary<string, INIOwnerAttribute>();
        private readonly string[] m_WebGateRouteCDs;
        private readonly string[] m_PhoneCountryCodes;
        private readonly int[] m_Node_Allows_StatisticsLimitDays;
        private readonly int[] m_Node_Allows_EndpointWatchNumber;

        private INISystemValues(INIFile inINIFile)
        {
            foreach (string tOwnerAttributeCD in inINIFile.GetSectionKeys("OwnerAttribute"))
            {
                m_INIOwnerAttributes[tOwnerAttributeCD] = new INIOwnerAttribute(inINIFile, tOwnerAttributeCD);
            }
            m_WebGateRouteCDs = inINIFile.GetList("System", "WebGateRouteCDs");
            m_PhoneCountryCodes = inINIFile.GetList("System", "PhoneCountryCodes");
            Twilio_CallTimeoutSeconds_Minimum = inINIFile.GetInt("System", "Twilio_CallTimeoutSeconds_Minimum");
            Twilio_CallTimeoutSeconds_Maximum = inINIFile.GetInt("System", "Twilio_CallTimeoutSeconds_Maximum");
            m_Node_Allows_StatisticsLimitDays = inINIFile.GetList("System", "Node_Allows_StatisticsLimitDays").Select(int.Parse).ToArray();
            m_Node_Allows_EndpointWatchNumber = inINIFile.GetList("System", "Node_Allows_EndpointWatchNumber").Select(int.Parse).ToArray();
        }

        /// <summary>
        /// Both bounds of a phone call's timeout, in seconds.
        /// </summary>
        public int Twilio_CallTimeoutSeconds_Minimum { get; set; }
        public int Twilio_CallTimeoutSeconds_Maximum { get; set; }

        public bool CheckOwnerAttributeCD(string inOwnerAttributeCD)
        {
            return GetINIOwnerAttribute(inOwnerAttributeCD) != null;
        }

        /// <summary>
        /// The attribute of the code, or null when the settings have none.
        /// </summary>
        public INIOwnerAttribute GetINIOwnerAttribute(string inOwnerAttributeCD)
        {
            INIOwnerAttribute tINIOwnerAttribute;
            if (inOwnerAttributeCD == null || m_INIOwnerAttributes.TryGetValue(inOwnerAttributeCD, out tINIOwnerAttribute) == false)
            {
                return null;
            }
            return tINIOwnerAttribute;
        }

        public bool CheckWebGateRouteCD(string inWebGateRouteCD)
        {
            return m_WebGateRouteCDs.Contains(inWebGateRouteCD);
        }

        /// <summary>
        /// CountryCode when the number (+country code and number) starts with none of the
        /// country codes that the settings allow.
        /// </summary>
        public PhoneCheckResultCode CheckPhoneNumber(string inPhoneNumber)
        {
            foreach (string tCountryCode in m_PhoneCountryCodes)
            {
                if (inPhoneNumber.StartsWith("+" + tCountryCode) == true)
                {
                    return PhoneCheckResultCode.OK;
                }
            }
            return PhoneCheckResultCode.CountryCode;
        }

        public bool Check_Node_Allows_StatisticsLimitDays(int inLimitDays)
        {
            return m_Node_Allows_StatisticsLimitDays.Contains(inLimitDays);
        }

        public bool Check_Node_Allows_EndpointWatchNumber(int inEndpointNumber)
        {
            return m_Node_Allows_EndpointWatchNumber.Contains(inEndpointNumber);
        }
    }

    /// <summary>
    /// What an owner attribute lets its owners control.
    /// </summary>
    public class INIOwnerAttribute
    {
        internal INIOwnerAttribute(INIFile inINIFile, string inOwnerAttributeCD)
        {
            string tSection = "OwnerAttribute:" + inOwnerAttributeCD;
            UseControlEndpointSeparate = inINIFile.GetBool(tSection, "UseControlEndpointSeparate");
            UseControlAgentWatch = inINIFile.GetBool(tSection, "UseControlAgentWatch");
            UseControlCallPhoneNode = inINIFile.GetBool(tSection, "UseControlCallPhoneNode");
            AllowStatistics = inINIFile.GetBool(tSection, "AllowStatistics");
        }

        /// <summary>
        /// Ping, HTTP and TCP port watches have limits of their own.
        /// </summary>
        public bool UseControlEndpointSeparate { get; set; }
        /// <summary>
        /// Each agent function is switched per node.
        /// </summary>
        public bool UseControlAgentWatch { get; set; }
        /// <summary>
        /// Phone calls are switched per node.
        /// </summary>
        public bool UseControlCallPhoneNode { get; set; }
        public bool AllowStatistics { get; set; }
    }
}
