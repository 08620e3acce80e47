/*
 * Reads node rows of A01T, monitor-node rows of B01T and instance rows of B03T from the owner
 * database into plain objects, and decides from a node's flags and its owner's attribute which
 * watches the node may use. GetTBLNodes and GetTBLMonitorInstances run SQL that the caller
 * supplies through TBLConsoleInfo.GetDataReader, while GetTBLMonitorNode builds its own query with
 * a parameter. Time columns are read as UTC text in either form UTCDateTime accepts. The members
 * taking a TBLOwner read its INIOwnerAttribute, so that attribute must not be null.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using lorrevia.com.Bridge.Common;

namespace lorrevia.com.UCS.Central
{
    /// <summary>
    /// A node row of A01T. The members that take the owner decide from the node's own values and
    /// the owner's INIOwnerAttribute.
    /// </summary>
    public class TBLNode
    {
        public string NodeID { get; set; }
        public string NodeCD { get; set; }
        public string NodeName { get; set; }
        public AllowSalesNodeTypeCode AllowSalesNodeType { get; set; }
        public bool IsMultiInstanceNode { get; set; }
        /// <summary>
        /// An agent runs on the node and sends heartbeats.
        /// </summary>
        public bool UseAgent { get; set; }
        public int StatisticsLimitDays { get; set; }
        public int EndpointWatchMaxNumber { get; set; }
        public int PingWatchMaxNumber { get; set; }
        public int HttpWatchMaxNumber { get; set; }
        public int TCPPortWatchMaxNumber { get; set; }
        public bool AllowAPIWatch { get; set; }
        public bool AllowAgentResource { get; set; }
        public bool AllowAgentProcess { get; set; }
        public bool AllowAgentLog { get; set; }
        public bool AllowPhoneCall { get; set; }
        public bool AllowCustomWatch { get; set; }
        public bool UsePing { get; set; }
        public bool UseHttp { get; set; }
        public bool AllowTCPPortWatch { get; set; }
        public bool UseHeartBeatWatch { get; set; }
        public int HeartBeatIntervalMinutes { get; set; }
        public bool UseHeartBeatRepeat { get; set; }
        public int HeartBeatRepeatMinutes { get; set; }
        public bool UseMail { get; set; }
        public bool UsePhone { get; set; }
        public bool UseKicker { get; set; }
        public string[] SelectTags { get; set; }
        public UTCDateTime PutMessageStartTime { get; set; }
        public UTCDateTime PutMessageEndTime { get; set; }

        /// <summary>
        /// Messages are taken from the start time up to, not including, the end time.
        /// </summary>
        public bool IsEnablePutMessages
        {
            // With the start at InitialDateTime and the end at MaxDateTime this is true now; equal
            // start and end times make the window empty, so it is false.
            get { return IsWithin(PutMessageStartTime, PutMessageEndTime); }
        }

        internal static bool IsWithin(UTCDateTime inStartTime, UTCDateTime inEndTime)
        {
            // The clock is read once so both bounds are compared with the same instant.
            DateTime tNow = DateTime.UtcNow;
            // The start is inclusive and the end exclusive; both times must be non-null, as their
            // DateTime is read.
            return inStartTime.DateTime <= tNow && tNow < inEndTime.DateTime;
        }

        /// <summary>
        /// As JsonCommon.CheckAllowAgent: without agent control by the owner's attribute, true for
        /// Windows and Linux nodes and false otherwise; with it, the node's flag on a Windows or
        /// Linux node.
        /// </summary>
        public bool GetAllowAgentResource(TBLOwner inTBLOwner)
        {
            return doGetAllowAgent(inTBLOwner, AllowAgentResource);
        }

        public bool GetAllowAgentProcess(TBLOwner inTBLOwner)
        {
            return doGetAllowAgent(inTBLOwner, AllowAgentProcess);
        }

        public bool GetAllowAgentLog(TBLOwner inTBLOwner)
        {
            return doGetAllowAgent(inTBLOwner, AllowAgentLog);
        }

        private bool doGetAllowAgent(TBLOwner inTBLOwner, bool inAllowAgent)
        {
            // Any type other than SQLAzure and NetworkDevice counts as an agent node: the nine
            // Windows and Linux codes, and also any unnamed number cast into the enum by
            // GetTBLNodes.
            bool tAgentNode = (AllowSalesNodeType != AllowSalesNodeTypeCode.SQLAzure && AllowSalesNodeType != AllowSalesNodeTypeCode.NetworkDevice);
            // Without per-node control the node's flag is ignored: a Linux_AmazonEC2 node with
            // AllowAgentLog false still gets true from GetAllowAgentLog.
            if (inTBLOwner.INIOwnerAttribute.UseControlAgentWatch == false)
            {
                return tAgentNode;
            }
            // With control both must hold, so a NetworkDevice node whose flag is true still gets
            // false.
            return tAgentNode && inAllowAgent;
        }

        /// <summary>
        /// Custom watches run on the agent: the node's flag, where the agent's resource watch is
        /// allowed.
        /// </summary>
        public bool UseCustomWatch(TBLOwner inTBLOwner)
        {
            // Because && short-circuits, the owner is read only when AllowCustomWatch is true.
            return AllowCustomWatch && GetAllowAgentResource(inTBLOwner);
        }

        /// <summary>
        /// The node's flag, where the node may watch TCP ports at all: TCPPortWatchMaxNumber above 0
        /// when the owner's attribute limits endpoints separately, else EndpointWatchMaxNumber.
        /// </summary>
        public bool UseTCPPort(TBLOwner inTBLOwner)
        {
            int tMaxNumber;
            // Example: TCPPortWatchMaxNumber 0 and EndpointWatchMaxNumber 5 with AllowTCPPortWatch
            // true give false under separate control and true without it.
            if (inTBLOwner.INIOwnerAttribute.UseControlEndpointSeparate == true)
            {
                tMaxNumber = TCPPortWatchMaxNumber;
            }
            else
            {
                tMaxNumber = EndpointWatchMaxNumber;
            }
            // A negative maximum counts as no watches, just as 0 does.
            return AllowTCPPortWatch && tMaxNumber > 0;
        }

        /// <summary>
        /// The nodes that the given Select * From A01T ... reads.
        /// </summary>
        public static TBLNode[] GetTBLNodes(string inSQL, UCSDBConnectOwner inUCSDBConnectOwner)
        {
            // Rows are gathered in a list because their count is known only when the reader ends.
            List<TBLNode> tTBLNodes = new List<TBLNode>();
            // The using block closes the reader even when a conversion below throws.
            using (SqlDataReader tSqlDataReader = TBLConsoleInfo.GetDataReader(inUCSDBConnectOwner, inSQL))
            {
                while (tSqlDataReader.Read() == true)
                {
                    TBLNode tTBLNode = new TBLNode();
                    // Columns are read by name, so the SQL must return all of A01001 to A01028,
                    // A01801 and A01802, as Select * does; a missing name throws
                    // IndexOutOfRangeException.
                    tTBLNode.NodeID = DBControl.GetDBString(tSqlDataReader["A01001"]);
                    tTBLNode.NodeCD = DBControl.GetDBString(tSqlDataReader["A01002"]);
                    tTBLNode.NodeName = DBControl.GetDBString(tSqlDataReader["A01003"]);
                    // The number is cast without a check, so one outside AllowSalesNodeTypeCode is
                    // kept as an unnamed value.
                    tTBLNode.AllowSalesNodeType = (AllowSalesNodeTypeCode)Convert.ToInt32(tSqlDataReader["A01004"]);
                    // A NULL in any column read through Convert arrives as DBNull.Value and throws
                    // InvalidCastException; numeric values convert to bool with nonzero as true.
                    tTBLNode.IsMultiInstanceNode = Convert.ToBoolean(tSqlDataReader["A01005"]);
                    tTBLNode.UseAgent = Convert.ToBoolean(tSqlDataReader["A01006"]);
                    tTBLNode.StatisticsLimitDays = Convert.ToInt32(tSqlDataReader["A01007"]);
                    tTBLNode.EndpointWatchMaxNumber = Convert.ToInt32(tSqlDataReader["A01008"]);
                    tTBLNode.PingWatchMaxNumber = Convert.ToInt32(tSqlDataReader["A01009"]);
                    tTBLNode.HttpWatchMaxNumber = Convert.ToInt32(tSqlDataReader["A01010"]);
                    tTBLNode.TCPPortWatchMaxNumber = Convert.ToInt32(tSqlDataReader["A01011"]);
                    tTBLNode.AllowAPIWatch = Convert.ToBoolean(tSqlDataReader["A01012"]);
                    tTBLNode.AllowAgentResource = Convert.ToBoolean(tSqlDataReader["A01013"]);
                    tTBLNode.AllowAgentProcess = Convert.ToBoolean(tSqlDataReader["A01014"]);
                    tTBLNode.AllowAgentLog = Convert.ToBoolean(tSqlDataReader["A01015"]);
                    tTBLNode.AllowPhoneCall = Convert.ToBoolean(tSqlDataReader["A01016"]);
                    tTBLNode.AllowCustomWatch = Convert.ToBoolean(tSqlDataReader["A01017"]);
                    tTBLNode.UsePing = Convert.ToBoolean(tSqlDataReader["A01018"]);
                    tTBLNode.UseHttp = Convert.ToBoolean(tSqlDataReader["A01019"]);
                    tTBLNode.AllowTCPPortWatch = Convert.ToBoolean(tSqlDataReader["A01020"]);
                    tTBLNode.UseHeartBeatWatch = Convert.ToBoolean(tSqlDataReader["A01021"]);
                    tTBLNode.HeartBeatIntervalMinutes = Convert.ToInt32(tSqlDataReader["A01022"]);
                    tTBLNode.UseHeartBeatRepeat = Convert.ToBoolean(tSqlDataReader["A01023"]);
                    tTBLNode.HeartBeatRepeatMinutes = Convert.ToInt32(tSqlDataReader["A01024"]);
                    tTBLNode.UseMail = Convert.ToBoolean(tSqlDataReader["A01025"]);
                    tTBLNode.UsePhone = Convert.ToBoolean(tSqlDataReader["A01026"]);
                    tTBLNode.UseKicker = Convert.ToBoolean(tSqlDataReader["A01027"]);
                    // Empty entries are dropped, so "a,,b," gives two tags and empty text gives an
                    // empty array; tags are not trimmed, so "a, b" keeps the space before b.
                    tTBLNode.SelectTags = DBControl.GetDBString(tSqlDataReader["A01028"]).Split(',', StringSplitOptions.RemoveEmptyEntries);
                    // Both times are read as UTC. Text in neither yyyyMMdd nor yyyyMMddHHmmssfff
                    // throws FormatException, which ends the read and returns none of the rows
                    // gathered so far.
                    tTBLNode.PutMessageStartTime = new UTCDateTime(DBControl.GetDBString(tSqlDataReader["A01801"]), false);
                    tTBLNode.PutMessageEndTime = new UTCDateTime(DBControl.GetDBString(tSqlDataReader["A01802"]), false);
                    tTBLNodes.Add(tTBLNode);
                }
            }
            // No rows gives an empty array, never null.
            return tTBLNodes.ToArray();
        }
    }

    /// <summary>
    /// A node's row of B01T, the monitor-node table: its status and heartbeat times.
    /// </summary>
    public class TBLMonitorNode
    {
        public NodeStatusTypeCode NodeStatusType { get; set; }
        public UTCDateTime HeartBeat1stTime { get; set; }
        public UTCDateTime HeartBeatTime { get; set; }
        public UTCDateTime HeartBeatErrorTime { get; set; }
        public UTCDateTime HeartBeatTimeout { get; set; }

        /// <summary>
        /// The node's monitor row, or null when it has none.
        /// </summary>
        public static TBLMonitorNode GetTBLMonitorNode(UCSDBConnectOwner inUCSDBConnectOwner, string inNodeID)
        {
            // The node ID goes in as a parameter value, not as SQL text.
            SqlCommand tSqlCommand = new SqlCommand("Select * From B01T Where B01001 = @NodeID", inUCSDBConnectOwner.Connection);
            tSqlCommand.Parameters.AddWithValue("@NodeID", inNodeID);
            using (SqlDataReader tSqlDataReader = tSqlCommand.ExecuteReader())
            {
                // Only the first row is read; any other row with the same node ID is ignored.
                if (tSqlDataReader.Read() == false)
                {
                    return null;
                }
                TBLMonitorNode tTBLMonitorNode = new TBLMonitorNode();
                tTBLMonitorNode.NodeStatusType = (NodeStatusTypeCode)Convert.ToInt32(tSqlDataReader["B01002"]);
                // The four times are read as UTC, and text in another form throws FormatException
                // instead of returning null.
                tTBLMonitorNode.HeartBeat1stTime = new UTCDateTime(DBControl.GetDBString(tSqlDataReader["B01003"]), false);
                tTBLMonitorNode.HeartBeatTime = new UTCDateTime(DBControl.GetDBString(tSqlDataReader["B01004"]), false);
                tTBLMonitorNode.HeartBeatErrorTime = new UTCDateTime(DBControl.GetDBString(tSqlDataReader["B01005"]), false);
                tTBLMonitorNode.HeartBeatTimeout = new UTCDateTime(DBControl.GetDBString(tSqlDataReader["B01006"]), false);
                // Returning inside using still disposes the reader.
                return tTBLMonitorNode;
            }
        }
    }

    /// <summary>
    /// An instance row of B03T, of a multi-instance node.
    /// </summary>
    public class TBLMonitorInstance
    {
        public NodeStatusTypeCode NodeStatusType { get; set; }

        /// <summary>
        /// The instances that the given Select * From B03T ... reads.
        /// </summary>
        public static TBLMonitorInstance[] GetTBLMonitorInstances(string inSQL, UCSDBConnectOwner inUCSDBConnectOwner)
        {
            // Only the status column B03003 is read from each row, so the SQL must return it.
            List<TBLMonitorInstance> tTBLMonitorInstances = new List<TBLMonitorInstance>();
            using (SqlDataReader tSqlDataReader = TBLConsoleInfo.GetDataReader(inUCSDBConnectOwner, inSQL))
            {
                while (tSqlDataReader.Read() == true)
                {
                    TBLMonitorInstance tTBLMonitorInstance = new TBLMonitorInstance();
                    // As with node types, a number outside NodeStatusTypeCode is kept unchecked.
                    tTBLMonitorInstance.NodeStatusType = (NodeStatusTypeCode)Convert.ToInt32(tSqlDataReader["B03003"]);
                    tTBLMonitorInstances.Add(tTBLMonitorInstance);
                }
            }
            return tTBLMonitorInstances.ToArray();
        }
    }
}
