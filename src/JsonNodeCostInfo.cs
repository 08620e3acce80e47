/*
 * Describes a monitored node's pricing options for the API and validates requested changes to
 * them. JsonNodeBase keeps the node type, cloud type and cloud subtype as non-serialized
 * properties and converts them to and from one central AllowSalesNodeTypeCode. JsonNodeCostInfo is
 * filled from a price junction row and exposes its start and end times as serialized numbers and
 * as UTCDateTime values; JsonNodeCostInfos wraps an array of them with hasNext.
 * JsonNodeCostInfo_Update.GetObject deserializes a requested change, takes the classification from
 * the stored node and replaces each requested limit with JsonCommon's result.
 */
namespace lorrevia.com.UCS.Json
{
    /// <summary>
    /// The Base_ properties carry IgnoreDataMember, so they never reach JSON. After ReadObject they
    /// hold their enum defaults until SetAllowSalesNodeType or a direct assignment fills them.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public abstract class JsonNodeBase : lorrevia.com.Bridge.Json.JsonBase
    {
        //============================================
        [System.Runtime.Serialization.IgnoreDataMemberAttribute()]
        public NodeTypeCode Base_NodeType { get; set; }
        [System.Runtime.Serialization.IgnoreDataMemberAttribute()]
        public CloudTypeCode Base_CloudType { get; set; }
        [System.Runtime.Serialization.IgnoreDataMemberAttribute()]
        public CloudSubTypeCode Base_CloudSubType { get; set; }
        //============================================
        public lorrevia.com.UCS.Central.AllowSalesNodeTypeCode GetAllowSalesNodeType()
        {
            // Windows is classified by cloud type first and only then by subtype, so a Windows
            // node with CloudType AzurePaaS maps to Windows_AzurePaaS whatever its subtype. A
            // Windows node that matches no listed cloud type and lacks the OnPremises subtype
            // falls to Windows_DraviriaCloud.
            if (this.Base_NodeType == NodeTypeCode.Windows)
            {
                if (this.Base_CloudType == CloudTypeCode.AzurePaaS)
                {
                    return lorrevia.com.UCS.Central.AllowSalesNodeTypeCode.Windows_AzurePaaS;
                }
                else if (this.Base_CloudType == CloudTypeCode.AzureIaaS)
                {
                    return lorrevia.com.UCS.Central.AllowSalesNodeTypeCode.Windows_AzureIaaS;
                }
                else if (this.Base_CloudType == CloudTypeCode.AmazonEC2)
                {
                    return lorrevia.com.UCS.Central.AllowSalesNodeTypeCode.Windows_AmazonEC2;
                }
                else if (this.Base_CloudSubType == CloudSubTypeCode.OnPremises)
                {
                    return lorrevia.com.UCS.Central.AllowSalesNodeTypeCode.Windows_OnPremises;
                }
                else
                {
                    return lorrevia.com.UCS.Central.AllowSalesNodeTypeCode.Windows_DraviriaCloud;
                }
            }
            // Linux has no PaaS case, so a Linux node with CloudType AzurePaaS is classified by
            // its subtype: OnPremises gives Linux_OnPremises and anything else gives
            // Linux_DraviriaCloud.
            if (this.Base_NodeType == NodeTypeCode.Linux)
            {
                if (this.Base_CloudType == CloudTypeCode.AzureIaaS)
                {
                    return lorrevia.com.UCS.Central.AllowSalesNodeTypeCode.Linux_AzureIaaS;
                }
                else if (this.Base_CloudType == CloudTypeCode.AmazonEC2)
                {
                    return lorrevia.com.UCS.Central.AllowSalesNodeTypeCode.Linux_AmazonEC2;
                }
                else if (this.Base_CloudSubType == CloudSubTypeCode.OnPremises)
                {
                    return lorrevia.com.UCS.Central.AllowSalesNodeTypeCode.Linux_OnPremises;
                }
                else
                {
                    return lorrevia.com.UCS.Central.AllowSalesNodeTypeCode.Linux_DraviriaCloud;
                }
            }
            // Cloud settings are not consulted here; SQLAzure keeps its own code, and every node
            // type not matched above maps to NetworkDevice.
            if (this.Base_NodeType == NodeTypeCode.SQLAzure)
            {
                return lorrevia.com.UCS.Central.AllowSalesNodeTypeCode.SQLAzure;
            }
            else
            {
                return lorrevia.com.UCS.Central.AllowSalesNodeTypeCode.NetworkDevice;
            }
        }
        /// <summary>
        /// Inverse of GetAllowSalesNodeType, and each branch sets all three Base_ properties, so no
        /// earlier value survives. Every listed code round-trips: for example Windows_DraviriaCloud
        /// sets Windows, Default, DraviriaCloud, and GetAllowSalesNodeType then finds no listed
        /// cloud type and no OnPremises subtype, so it returns Windows_DraviriaCloud again.
        /// </summary>
        public void SetAllowSalesNodeType(lorrevia.com.UCS.Central.AllowSalesNodeTypeCode inAllowSalesNodeType)
        {
            if (inAllowSalesNodeType == lorrevia.com.UCS.Central.AllowSalesNodeTypeCode.Windows_OnPremises)
            {
                this.Base_NodeType = NodeTypeCode.Windows;
                // On-premises and DraviriaCloud nodes differ only by subtype, so both use
                // CloudType Default. The cloud-typed codes instead set subtype NotUse.
                this.Base_CloudType = CloudTypeCode.Default;
                this.Base_CloudSubType = CloudSubTypeCode.OnPremises;
            }
            else if (inAllowSalesNodeType == lorrevia.com.UCS.Central.AllowSalesNodeTypeCode.Windows_AzurePaaS)
            {
                this.Base_NodeType = NodeTypeCode.Windows;
                this.Base_CloudType = CloudTypeCode.AzurePaaS;
                this.Base_CloudSubType = CloudSubTypeCode.NotUse;
            }
            else if (inAllowSalesNodeType == lorrevia.com.UCS.Central.AllowSalesNodeTypeCode.Windows_AzureIaaS)
            {
                this.Base_NodeType = NodeTypeCode.Windows;
                this.Base_CloudType = CloudTypeCode.AzureIaaS;
                this.Base_CloudSubType = CloudSubTypeCode.NotUse;
            }
            else if (inAllowSalesNodeType == lorrevia.com.UCS.Central.AllowSalesNodeTypeCode.Windows_AmazonEC2)
            {
                this.Base_NodeType = NodeTypeCode.Windows;
                this.Base_CloudType = CloudTypeCode.AmazonEC2;
                this.Base_CloudSubType = CloudSubTypeCode.NotUse;
            }
            else if (inAllowSalesNodeType == lorrevia.com.UCS.Central.AllowSalesNodeTypeCode.Windows_DraviriaCloud)
            {
                this.Base_NodeType = NodeTypeCode.Windows;
                this.Base_CloudType = CloudTypeCode.Default;
                this.Base_CloudSubType = CloudSubTypeCode.DraviriaCloud;
            }
            else if (inAllowSalesNodeType == lorrevia.com.UCS.Central.AllowSalesNodeTypeCode.Linux_OnPremises)
            {
                this.Base_NodeType = NodeTypeCode.Linux;
                this.Base_CloudType = CloudTypeCode.Default;
                this.Base_CloudSubType = CloudSubTypeCode.OnPremises;
            }
            else if (inAllowSalesNodeType == lorrevia.com.UCS.Central.AllowSalesNodeTypeCode.Linux_AzureIaaS)
            {
                this.Base_NodeType = NodeTypeCode.Linux;
                this.Base_CloudType = CloudTypeCode.AzureIaaS;
                this.Base_CloudSubType = CloudSubTypeCode.NotUse;
            }
            else if (inAllowSalesNodeType == lorrevia.com.UCS.Central.AllowSalesNodeTypeCode.Linux_AmazonEC2)
            {
                this.Base_NodeType = NodeTypeCode.Linux;
                this.Base_CloudType = CloudTypeCode.AmazonEC2;
                this.Base_CloudSubType = CloudSubTypeCode.NotUse;
            }
            else if (inAllowSalesNodeType == lorrevia.com.UCS.Central.AllowSalesNodeTypeCode.Linux_DraviriaCloud)
            {
                this.Base_NodeType = NodeTypeCode.Linux;
                this.Base_CloudType = CloudTypeCode.Default;
                this.Base_CloudSubType = CloudSubTypeCode.DraviriaCloud;
            }
            else if (inAllowSalesNodeType == lorrevia.com.UCS.Central.AllowSalesNodeTypeCode.SQLAzure)
            {
                this.Base_NodeType = NodeTypeCode.SQLAzure;
                this.Base_CloudType = CloudTypeCode.Default;
                this.Base_CloudSubType = CloudSubTypeCode.NotUse;
            }
            else
            {
                // Any code not listed above, NetworkDevice included, becomes a network device with
                // no cloud settings.
                this.Base_NodeType = NodeTypeCode.NetworkDevice;
                this.Base_CloudType = CloudTypeCode.Default;
                this.Base_CloudSubType = CloudSubTypeCode.NotUse;
            }
        }
    }
    //============================================
    [System.Runtime.Serialization.DataContractAttribute()]
    public class JsonNodeCostInfo : JsonNodeBase
    {
        // オブジェクトに変換（API用）
        public static JsonNodeCostInfo GetObject(string inJsonString)
        {
            System.Runtime.Serialization.Json.DataContractJsonSerializer ser = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(JsonNodeCostInfo));
            System.IO.MemoryStream mem = new System.IO.MemoryStream(System.Text.Encoding.Unicode.GetBytes(inJsonString));
            // Unlike the update type, this GetObject runs no checks and leaves the Base_
            // properties unfilled.
            return (JsonNodeCostInfo)ser.ReadObject(mem);
        }
        // JSON文字列に変換（API用）
        public static string GetJsonString(JsonNodeCostInfo inJsonNodeCostInfo)
        {
            System.Runtime.Serialization.Json.DataContractJsonSerializer ser = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(JsonNodeCostInfo));
            System.IO.MemoryStream mem = new System.IO.MemoryStream();
            ser.WriteObject(mem, inJsonNodeCostInfo);
            // Rewind before reading, as in the other serializers; otherwise the returned string is
            // empty.
            mem.Position = 0;
            return new System.IO.StreamReader(mem).ReadToEnd();
        }
        //============================================
        public JsonNodeCostInfo()
        {
        }
        /// <summary>
        /// Copies a price junction row's service period and limits. The Base_ classification is
        /// left unset, so GetAllowSalesNodeType on an object built this way reflects only the enum
        /// defaults unless the caller assigns them.
        /// </summary>
        public JsonNodeCostInfo(lorrevia.com.UCS.Central.TBLNodePriceJunction inTBLNodePriceJunction)
        {
            // Both times go through the UTCDateTime setters, which store the numeric form that the
            // serialized StartTime and EndTime hold.
            this.StartTime_UTCDateTime = inTBLNodePriceJunction.ServiceStartTime;
            this.EndTime_UTCDateTime = inTBLNodePriceJunction.ServiceEndTime;
            this.LimitDays = inTBLNodePriceJunction.StatisticsLimitDays;
            this.EndpointNumber = inTBLNodePriceJunction.EndpointWatchMaxNumber;
            this.AllowAPIWatch = inTBLNodePriceJunction.AllowAPIWatch;
            this.AllowAgentResource = inTBLNodePriceJunction.AllowAgentResource;
            this.AllowAgentProcess = inTBLNodePriceJunction.AllowAgentProcess;
            this.AllowAgentLog = inTBLNodePriceJunction.AllowAgentLog;
            this.PingWatchMaxNumber = inTBLNodePriceJunction.PingWatchMaxNumber;
            this.HttpWatchMaxNumber = inTBLNodePriceJunction.HttpWatchMaxNumber;
            this.TCPPortWatchMaxNumber = inTBLNodePriceJunction.TCPPortWatchMaxNumber;
            this.AllowPhoneCall = inTBLNodePriceJunction.AllowPhoneCall;
        }
        //----------------------------------------
        public override string GetJsonString()
        {
            return JsonNodeCostInfo.GetJsonString(this);
        }
        //----------------------------------------
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public long StartTime { get; set; }
        /// <summary>
        /// StartTime is the serialized field. This wrapper is ignored by the serializer and
        /// converts through the JsonBase helpers on every read and write, so the two views cannot
        /// drift apart.
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMemberAttribute()]
        public lorrevia.com.Bridge.Common.UTCDateTime StartTime_UTCDateTime
        {
            get
            {
                return GetUTCDateTime(this.StartTime);
            }
            set
            {
                this.StartTime = GetTimeNumber(value);
            }
        }
        //----------
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public long EndTime { get; set; }
        [System.Runtime.Serialization.IgnoreDataMemberAttribute()]
        public lorrevia.com.Bridge.Common.UTCDateTime EndTime_UTCDateTime
        {
            get
            {
                // -1 marks an open-ended period: it reads back as UTCDateTime.MaxDateTime instead
                // of being passed to GetUTCDateTime.
                if (this.EndTime == -1)
                {
                    return lorrevia.com.Bridge.Common.UTCDateTime.MaxDateTime;
                }
                else
                {
                    return GetUTCDateTime(this.EndTime);
                }
            }
            set
            {
                // The sentinel is chosen by comparing the underlying DateTime values. Assigning
                // MaxDateTime writes EndTime = -1, and reading that back returns MaxDateTime; any
                // other value goes through GetTimeNumber.
                if (value.DateTime == lorrevia.com.Bridge.Common.UTCDateTime.MaxDateTime.DateTime)
                {
                    this.EndTime = -1;
                }
                else
                {
                    this.EndTime = GetTimeNumber(value);
                }
            }
        }
        //----------
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public int LimitDays { get; set; }
        //----------
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public int EndpointNumber { get; set; }
        //----------
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public bool AllowAPIWatch { get; set; }
        //----------
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public bool AllowAgentResource { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public bool AllowAgentProcess { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public bool AllowAgentLog { get; set; }
        //----------
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public int PingWatchMaxNumber { get; set; }
        /// <summary>
        /// The ping, HTTP and TCP port maxima are serialized separately from EndpointNumber, but in
        /// the update path all four are checked together.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public int HttpWatchMaxNumber { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public int TCPPortWatchMaxNumber { get; set; }
        //----------
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public bool AllowPhoneCall { get; set; }
    }
    //============================================
    [System.Runtime.Serialization.DataContractAttribute()]
    public class JsonNodeCostInfos : lorrevia.com.Bridge.Json.JsonBase
    {
        // オブジェクトに変換（API用）
        public static JsonNodeCostInfos GetObject(string inJsonString)
        {
            System.Runtime.Serialization.Json.DataContractJsonSerializer ser = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(JsonNodeCostInfos));
            System.IO.MemoryStream mem = new System.IO.MemoryStream(System.Text.Encoding.Unicode.GetBytes(inJsonString));
            // Same decode path; an absent CostInfos key leaves the array null.
            return (JsonNodeCostInfos)ser.ReadObject(mem);
        }
        // JSON文字列に変換（API用）
        public static string GetJsonString(JsonNodeCostInfos inJsonNodeCostInfos)
        {
            System.Runtime.Serialization.Json.DataContractJsonSerializer ser = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(JsonNodeCostInfos));
            System.IO.MemoryStream mem = new System.IO.MemoryStream();
            ser.WriteObject(mem, inJsonNodeCostInfos);
            mem.Position = 0;
            return new System.IO.StreamReader(mem).ReadToEnd();
        }
        //============================================
        public JsonNodeCostInfos()
        {
        }
        //----------------------------------------
        public override string GetJsonString()
        {
            // With one argument this binds to the static overload, not back to this override.
            return GetJsonString(this);
        }
        //----------------------------------------
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public JsonNodeCostInfo[] CostInfos { get; set; }

        /// <summary>
        /// As in the other list wrapper, hasNext is only carried; nothing here sets it.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public bool hasNext { get; set; }
    }
    //============================================
    [System.Runtime.Serialization.DataContractAttribute()]
    public class JsonNodeCostInfo_Update : JsonNodeBase
    {
        // オブジェクトに変換（API用）
        public static JsonNodeCostInfo_Update GetObject(lorrevia.com.UCS.Central.TBLOwner inTBLOwner, lorrevia.com.UCS.Central.TBLNode inTBLNode, string inJsonString)
        {
            // The owner and the stored node are taken besides the JSON because each requested
            // value is re-checked against them, so the result is the permitted configuration
            // rather than the raw request. This type has no StartTime or EndTime members, so a
            // posted service period does not reach the deserialized object.
            System.Runtime.Serialization.Json.DataContractJsonSerializer ser = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(JsonNodeCostInfo_Update));
            System.IO.MemoryStream mem = new System.IO.MemoryStream(System.Text.Encoding.Unicode.GetBytes(inJsonString));
            // The classification comes from the stored TBLNode, not the request, because the Base_
            // properties are not serialized. SetAllowSalesNodeType must run before the checks
            // below, since the API-watch and agent checks read Base_NodeType and Base_CloudType.
            JsonNodeCostInfo_Update updateJson = (JsonNodeCostInfo_Update)ser.ReadObject(mem);
            //----------
            updateJson.SetAllowSalesNodeType(inTBLNode.AllowSalesNodeType);
            InstanceTypeCode tInstanceType;
            // The instance type is derived from IsMultiInstanceNode and is used only by the
            // API-watch check.
            if (inTBLNode.IsMultiInstanceNode == true)
            {
                tInstanceType = InstanceTypeCode.Multi;
            }
            else
            {
                tInstanceType = InstanceTypeCode.Single;
            }
            //----------
            updateJson.LimitDays = JsonCommon.CheckLimitDays(inTBLOwner.INIOwnerAttribute.AllowStatistics, updateJson.LimitDays);
            updateJson.AllowAPIWatch = JsonCommon.CheckAllowAPIWatch(updateJson.Base_NodeType, updateJson.Base_CloudType, tInstanceType, updateJson.AllowAPIWatch);
            // One agent check serves the resource, process and log flags, and each flag is judged
            // only on the owner attributes and the node type.
            updateJson.AllowAgentResource = JsonCommon.CheckAllowAgent(inTBLOwner.INIOwnerAttribute, updateJson.Base_NodeType, updateJson.AllowAgentResource);
            updateJson.AllowAgentProcess = JsonCommon.CheckAllowAgent(inTBLOwner.INIOwnerAttribute, updateJson.Base_NodeType, updateJson.AllowAgentProcess);
            updateJson.AllowAgentLog = JsonCommon.CheckAllowAgent(inTBLOwner.INIOwnerAttribute, updateJson.Base_NodeType, updateJson.AllowAgentLog);
            updateJson.AllowPhoneCall = JsonCommon.CheckAllowPhoneCall_Node(inTBLOwner.INIOwnerAttribute, updateJson.AllowPhoneCall);
            int tEndpointNumber;
            int tPingWatchMaxNumber;
            int tHttpWatchMaxNumber;
            int tTCPPortWatchMaxNumber;
            // The endpoint total and the ping, HTTP and TCP port maxima are passed in one call and
            // returned through out parameters, so they are checked as a group. Each result is then
            // written back.
            JsonCommon.CheckEndpointNumber(inTBLOwner.INIOwnerAttribute, updateJson.Base_NodeType, updateJson.EndpointNumber, updateJson.PingWatchMaxNumber, updateJson.HttpWatchMaxNumber, updateJson.TCPPortWatchMaxNumber, out tEndpointNumber, out tPingWatchMaxNumber, out tHttpWatchMaxNumber, out tTCPPortWatchMaxNumber);
            updateJson.EndpointNumber = tEndpointNumber;
            updateJson.PingWatchMaxNumber = tPingWatchMaxNumber;
            updateJson.HttpWatchMaxNumber = tHttpWatchMaxNumber;
            updateJson.TCPPortWatchMaxNumber = tTCPPortWatchMaxNumber;
            //----------
            return updateJson;
        }
        // JSON文字列に変換（API用）
        public static string GetJsonString(JsonNodeCostInfo_Update inJsonNodeCostInfo_Update)
        {
            System.Runtime.Serialization.Json.DataContractJsonSerializer ser = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(JsonNodeCostInfo_Update));
            System.IO.MemoryStream mem = new System.IO.MemoryStream();
            ser.WriteObject(mem, inJsonNodeCostInfo_Update);
            mem.Position = 0;
            return new System.IO.StreamReader(mem).ReadToEnd();
        }
        //============================================
        public JsonNodeCostInfo_Update()
        {
        }
        //----------------------------------------
        public override string GetJsonString()
        {
            // Binds to the static overload taking JsonNodeCostInfo_Update, so the override and the
            // static call serialize identically.
            return GetJsonString(this);
        }
        //----------------------------------------
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public int LimitDays { get; set; }
        //----------
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public int EndpointNumber { get; set; }
        //----------
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public bool AllowAPIWatch { get; set; }
        //----------
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public bool AllowAgentResource { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public bool AllowAgentProcess { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public bool AllowAgentLog { get; set; }
        //----------
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public int PingWatchMaxNumber { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public int HttpWatchMaxNumber { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public int TCPPortWatchMaxNumber { get; set; }
        //----------
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = true)]
        public bool AllowPhoneCall { get; set; }
    }
}
