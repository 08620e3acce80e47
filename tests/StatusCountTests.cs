/*
 * Builds owners and nodes in a fresh OwnerDatabase, then checks how JsonOwner and JsonNode fill
 * their status counts, overall status and unconfirmed-message counts from those rows. Each case
 * adds node, monitor, instance and message rows first. It then builds the view from a TBLOwner
 * made by getOwner. SetStatusCount is called with the database connection, and the fields are read
 * only after that call. Node end times decide which nodes are live: s_Future keeps a node live,
 * and a past end time drops it from the owner's counts.
 */
using System;
using lorrevia.com.Bridge.Common;
using lorrevia.com.UCS.Central;
using Xunit;

namespace lorrevia.com.UCS.Json.Tests
{
    /// <summary>
    /// An owner's and a node's status counts from the rows of an owner database.
    /// </summary>
    public class StatusCountTests
    {
        /// <summary>
        /// End time 30 days after the run starts, so every node given it is still live whenever the
        /// suite runs.
        /// </summary>
        private static readonly UTCDateTime s_Future = new UTCDateTime(DateTime.UtcNow.AddDays(30));

        /// <summary>
        /// Builds a fresh owner on each call, so cases that change a field (such as the ENTERPRISE
        /// attribute) cannot leak into other cases.
        /// </summary>
        private static TBLOwner getOwner()
        {
            TBLOwner tOwner = new TBLOwner();
            tOwner.OwnerID = "owner-1";
            tOwner.OwnerCD = "ACME01";
            tOwner.OwnerName = "Acme";
            tOwner.PutMessageStartTime = new UTCDateTime(new DateTime(2026, 1, 1, 12, 0, 0, DateTimeKind.Utc));
            // The maximum end time is expected to come out as an empty EndDate, while the start
            // time comes out in yyyyMMdd form.
            tOwner.PutMessageEndTime = UTCDateTime.MaxDateTime;
            tOwner.OwnerAttributeCD = "STANDARD";
            tOwner.SystemMessageVersion = Common.SystemMessageVersionCode.Version2;
            return tOwner;
        }

        [Fact]
        public void OwnerStatusCountsTheLiveNodesAndUnconfirmedMessages()
        {
            using (OwnerDatabase tDB = new OwnerDatabase())
            {
                tDB.AddNode("n1", s_Future);
                tDB.AddNode("n2", s_Future);
                tDB.AddNode("n3", s_Future);
                // The end time is one day in the past, so this node is expired; its monitor row
                // and message below show what an expired node still contributes.
                tDB.AddNode("gone", new UTCDateTime(DateTime.UtcNow.AddDays(-1)));
                tDB.AddMonitorNode("n1", NodeStatusTypeCode.StatusNormal, UTCDateTime.NowDateTime);
                tDB.AddMonitorNode("n2", NodeStatusTypeCode.StatusWarning, UTCDateTime.NowDateTime);
                tDB.AddMonitorNode("gone", NodeStatusTypeCode.StatusError, UTCDateTime.NowDateTime);
                tDB.AddMessage("n1", ConsoleStatusTypeCode.Unconfirm);
                // The expired node's Unconfirm message is still counted: n1 and "gone" give 2, and
                // n2's Confirm message is skipped.
                tDB.AddMessage("gone", ConsoleStatusTypeCode.Unconfirm);
                tDB.AddMessage("n2", ConsoleStatusTypeCode.Confirm);

                JsonOwner tJsonOwner = new JsonOwner(getOwner());
                // Before SetStatusCount the constructor leaves -1 here, so the count exists only
                // after the database has been read.
                Assert.Equal(-1, tJsonOwner.UnconfirmMessage);
                tJsonOwner.SetStatusCount(tDB.Connection);

                // n3 has no monitor row and is not counted; the expired node is not read.
                Assert.Equal(new[] { 1, 1, 0, 0 }, new[] { tJsonOwner.GoodNode, tJsonOwner.WarningNode, tJsonOwner.ErrorNode, tJsonOwner.UnknownNode });
                // Status is the worst of the counted nodes: one Good and one Warning give Warning.
                Assert.Equal(StatusCode.Warning, tJsonOwner.Status);
                Assert.Equal(2, tJsonOwner.UnconfirmMessage);
                // The serialized Status for Warning is the number 2, so JSON consumers depend on
                // the enum's numeric values, not its names.
                Assert.Contains("\"Status\":2", tJsonOwner.GetJsonString());
                Assert.Equal("20260101", tJsonOwner.StartDate);
                Assert.Equal(string.Empty, tJsonOwner.EndDate);
            }
        }

        /// <summary>
        /// Each row gives one live node per status; the expected owner status is the worst among
        /// them, and NodeCount equals the number of nodes added.
        /// </summary>
        [Theory]
        [InlineData(new[] { NodeStatusTypeCode.StatusNormal, NodeStatusTypeCode.StatusWarning, NodeStatusTypeCode.StatusError }, StatusCode.Error)]
        [InlineData(new[] { NodeStatusTypeCode.StatusNormal, NodeStatusTypeCode.StatusUnknown }, StatusCode.Unknown)]
        [InlineData(new[] { NodeStatusTypeCode.StatusNormal, NodeStatusTypeCode.StatusNormal }, StatusCode.Good)]
        public void OwnerStatusIsTheWorstNodeStatus(NodeStatusTypeCode[] inStatuses, StatusCode inExpected)
        {
            using (OwnerDatabase tDB = new OwnerDatabase())
            {
                for (int i = 0; i < inStatuses.Length; i++)
                {
                    tDB.AddNode("n" + i, s_Future);
                    tDB.AddMonitorNode("n" + i, inStatuses[i], UTCDateTime.NowDateTime);
                }
                JsonOwner tJsonOwner = new JsonOwner(getOwner());
                tJsonOwner.SetStatusCount(tDB.Connection);
                Assert.Equal(inExpected, tJsonOwner.Status);
                Assert.Equal(inStatuses.Length, tJsonOwner.NodeCount);
            }
        }

        [Fact]
        public void OwnerWithoutLiveNodesIsUnknownWithZeroCounts()
        {
            // No nodes exist at all; the lone message belongs to a node ID that has no node row.
            using (OwnerDatabase tDB = new OwnerDatabase())
            {
                tDB.AddMessage("n1", ConsoleStatusTypeCode.Unconfirm);
                JsonOwner tJsonOwner = new JsonOwner(getOwner());
                tJsonOwner.SetStatusCount(tDB.Connection);
                Assert.Equal(StatusCode.Unknown, tJsonOwner.Status);
                Assert.Equal(0, tJsonOwner.NodeCount);
                // With no live nodes the message count is not taken, so it stays at the
                // constructor's -1 even though an Unconfirm message exists.
                Assert.Equal(-1, tJsonOwner.UnconfirmMessage);
            }
        }

        [Fact]
        public void NodeStatusOfASingleInstanceNode()
        {
            using (OwnerDatabase tDB = new OwnerDatabase())
            {
                UTCDateTime tHeartBeat = new UTCDateTime(new DateTime(2026, 12, 1, 10, 0, 0, DateTimeKind.Utc));
                tDB.AddNode("n1", s_Future);
                tDB.AddNode("n2", s_Future);
                tDB.AddMonitorNode("n1", NodeStatusTypeCode.StatusError, tHeartBeat);
                tDB.AddMessage("n1", ConsoleStatusTypeCode.Unconfirm);
                tDB.AddMessage("n1", ConsoleStatusTypeCode.Unconfirm);
                // Excepted is not counted, and neither is n2's message, so n1 ends with 2
                // unconfirmed.
                tDB.AddMessage("n1", ConsoleStatusTypeCode.Excepted);
                tDB.AddMessage("n2", ConsoleStatusTypeCode.Unconfirm);

                // Picks n1's row by its ID column so that the node's own messages and monitor row
                // are the ones read.
                TBLNode tNode = TBLNode.GetTBLNodes("Select * From A01T Where A01001 = 'n1'", tDB.Connection)[0];
                TBLMonitorNode tMonitorNode = TBLMonitorNode.GetTBLMonitorNode(tDB.Connection, tNode.NodeID);
                JsonNode tJsonNode = new JsonNode(getOwner(), tNode);
                // Checked before SetStatusCount to pin the value the constructor sets.
                Assert.Equal(-4, tJsonNode.InstanceCount);
                tJsonNode.SetStatusCount(tNode, tMonitorNode, tDB.Connection);

                Assert.Equal(StatusCode.Error, tJsonNode.Status);
                Assert.Equal(new[] { 0, 0, 1, 0 }, new[] { tJsonNode.GoodInstance, tJsonNode.WarningInstance, tJsonNode.ErrorInstance, tJsonNode.UnknownInstance });
                Assert.Equal(2, tJsonNode.UnconfirmMessage);
                // The heartbeat comes from the monitor row, passed through GetTimeNumber; with no
                // heartbeat error the error times stay -1.
                Assert.Equal(Bridge.Json.JsonBase.GetTimeNumber(tHeartBeat), tJsonNode.HeartBeatTime);
                Assert.Equal(-1, tJsonNode.HeartBeatErrorTime);
                Assert.Equal(-1, tJsonNode.HeartBeatErrorNextTime);
                // Tags, PutMessage and the agent flags below come from the defaults of
                // OwnerDatabase.AddNode.
                Assert.Equal(new[] { "web", "prod" }, tJsonNode.Tags);
                Assert.True(tJsonNode.PutMessage);

                // STANDARD leaves agent functions to the node type; ENTERPRISE takes the node's flags.
                Assert.True(tJsonNode.AllowAgentLog);
                TBLOwner tEnterprise = getOwner();
                tEnterprise.OwnerAttributeCD = "ENTERPRISE";
                // A new JsonNode is built because the owner attribute is read in the constructor,
                // not in SetStatusCount.
                JsonNode tEnterpriseNode = new JsonNode(tEnterprise, tNode);
                Assert.False(tEnterpriseNode.AllowAgentLog);
                Assert.True(tEnterpriseNode.AllowAgentResource);
                Assert.True(tEnterpriseNode.IntranetTCPPortWatch);
            }
        }

        [Fact]
        public void NodeStatusOfAMultiInstanceNodeCountsItsOwnInstances()
        {
            using (OwnerDatabase tDB = new OwnerDatabase())
            {
                // The node ID holds a single quote, so the counts below match only if lookups
                // keyed by this ID still find its rows.
                tDB.AddNode("o'neil", s_Future, true, AllowSalesNodeTypeCode.Windows_AzurePaaS);
                tDB.AddMonitorNode("o'neil", NodeStatusTypeCode.StatusWarning, UTCDateTime.NowDateTime);
                tDB.AddInstance("o'neil", "i1", NodeStatusTypeCode.StatusNormal);
                tDB.AddInstance("o'neil", "i2", NodeStatusTypeCode.StatusNormal);
                tDB.AddInstance("o'neil", "i3", NodeStatusTypeCode.StatusWarning);
                tDB.AddInstance("o'neil", "i4", NodeStatusTypeCode.StatusUnknown);
                // An instance of another node, with an error status, that must stay out of this
                // node's counts.
                tDB.AddInstance("other", "i1", NodeStatusTypeCode.StatusError);
                tDB.AddMessage("o'neil", ConsoleStatusTypeCode.Unconfirm);

                TBLNode tNode = TBLNode.GetTBLNodes("Select * From A01T", tDB.Connection)[0];
                JsonNode tJsonNode = new JsonNode(getOwner(), tNode);
                tJsonNode.SetStatusCount(tNode, TBLMonitorNode.GetTBLMonitorNode(tDB.Connection, tNode.NodeID), tDB.Connection);

                Assert.Equal(InstanceTypeCode.Multi, tJsonNode.InstanceType);
                Assert.Equal(CloudTypeCode.AzurePaaS, tJsonNode.CloudType);
                // Status Warning follows the node's monitor row, not its Unknown instance; the
                // per-status instance counts come from its own instance rows: 2 Normal, 1 Warning,
                // 1 Unknown.
                Assert.Equal(StatusCode.Warning, tJsonNode.Status);
                Assert.Equal(new[] { 2, 1, 0, 1 }, new[] { tJsonNode.GoodInstance, tJsonNode.WarningInstance, tJsonNode.ErrorInstance, tJsonNode.UnknownInstance });
                Assert.Equal(1, tJsonNode.UnconfirmMessage);
            }
        }

        [Fact]
        public void NodeWithoutMonitorRowOrAgentHasNoHeartBeat()
        {
            using (OwnerDatabase tDB = new OwnerDatabase())
            {
                tDB.AddNode("n1", s_Future);
                TBLNode tNode = TBLNode.GetTBLNodes("Select * From A01T", tDB.Connection)[0];
                // With no monitor row the lookup returns null, which is the input tried next.
                Assert.Null(TBLMonitorNode.GetTBLMonitorNode(tDB.Connection, "n1"));

                JsonNode tJsonNode = new JsonNode(getOwner(), tNode);
                // A null monitor row gives Unknown and counts the single instance as Unknown.
                tJsonNode.SetStatusCount(tNode, null, tDB.Connection);
                Assert.Equal(StatusCode.Unknown, tJsonNode.Status);
                Assert.Equal(1, tJsonNode.UnknownInstance);
                // Without a monitor row the heartbeat is left at UTCDateTime.InitialDateTime.
                Assert.Equal(UTCDateTime.InitialDateTime.DateTime, tJsonNode.HeartBeatTime_UTCDateTime.DateTime);

                tDB.AddMonitorNode("n1", NodeStatusTypeCode.StatusNormal, UTCDateTime.NowDateTime);
                // The same JsonNode is reused, so this second SetStatusCount call must replace the
                // earlier results; with UseAgent off the first heartbeat time is -1.
                tNode.UseAgent = false;
                tJsonNode.SetStatusCount(tNode, TBLMonitorNode.GetTBLMonitorNode(tDB.Connection, "n1"), tDB.Connection);
                Assert.Equal(StatusCode.Good, tJsonNode.Status);
                Assert.Equal(-1, tJsonNode.HeartBeat1stTime);
                // A live node with no messages yields 0, unlike the -1 left when no count was
                // taken.
                Assert.Equal(0, tJsonNode.UnconfirmMessage);
            }
        }
    }
}
