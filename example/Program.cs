using System;
using System.Data.SqlClient;
using System.IO;
using lorrevia.com.Bridge.Common;
using lorrevia.com.UCS.Central;
using lorrevia.com.UCS.Json;

namespace lorrevia.com.UCS.Json.Example
{
    /// <summary>
    /// A caller's use of the library: an owner database from the schema on a temporary SQLite
    /// file, the owner's and one node's status JSON, and an owner registration request checked.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] inArgs)
        {
            if (inArgs.Length != 1)
            {
                Console.Error.WriteLine("usage: dotnet run --project example -- <owner registration request .json>");
                return 2;
            }
            string tPath = Path.Combine(Path.GetTempPath(), "owner-example-" + Guid.NewGuid().ToString("N") + ".db");
            try
            {
                using (UCSDBConnectOwner tConnection = new UCSDBConnectOwner("Data Source=" + tPath + ";Pooling=False"))
                {
                    doExecute(tConnection, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "OwnerDB.sql")));
                    doWriteRows(tConnection);

                    TBLOwner tTBLOwner = new TBLOwner();
                    tTBLOwner.OwnerID = "0f8fad5bd9cb469fa16570867728950e";
                    tTBLOwner.OwnerCD = "ACME01";
                    tTBLOwner.OwnerName = "Acme";
                    tTBLOwner.PutMessageStartTime = new UTCDateTime(new DateTime(2026, 1, 1, 0, 0, 0, DateTimeKind.Utc));
                    tTBLOwner.PutMessageEndTime = UTCDateTime.MaxDateTime;
                    tTBLOwner.OwnerAttributeCD = "STANDARD";
                    tTBLOwner.SystemMessageVersion = Common.SystemMessageVersionCode.Version2;

                    JsonOwner tJsonOwner = new JsonOwner(tTBLOwner);
                    tJsonOwner.SetStatusCount(tConnection);
                    Console.WriteLine("Owner: " + tJsonOwner.GetJsonString());

                    TBLNode tTBLNode = TBLNode.GetTBLNodes("Select * From A01T Where A01002 = 'web01'", tConnection)[0];
                    JsonNode tJsonNode = new JsonNode(tTBLOwner, tTBLNode);
                    tJsonNode.SetStatusCount(tTBLNode, TBLMonitorNode.GetTBLMonitorNode(tConnection, tTBLNode.NodeID), tConnection);
                    Console.WriteLine("Node: " + tJsonNode.GetJsonString());
                }
            }
            finally
            {
                File.Delete(tPath);
            }

            try
            {
                INICentralValues tINICentralValues;
                INIBillingAttribute tINIBillingAttribute;
                JsonPrimaryOwner_Insert tRequest = JsonPrimaryOwner_Insert.GetObject(File.ReadAllText(inArgs[0]), out tINICentralValues, out tINIBillingAttribute);
                Console.WriteLine("Request: " + tRequest.GetJsonString());
                Console.WriteLine("Period: " + tRequest.StartTime.SaveDateTimeWithMillisec + " - " + tRequest.EndTime.SaveDateTimeWithMillisec + " (UTC)");
                return 0;
            }
            catch (JsonCheckException tJsonCheckException)
            {
                Console.WriteLine("Refused: " + tJsonCheckException.Message);
                return 1;
            }
        }

        /// <summary>
        /// Three live nodes (good, warning, error), one whose period has ended, three instances of
        /// the multi-instance node and four console messages, three of them unconfirmed.
        /// </summary>
        private static void doWriteRows(UCSDBConnectOwner inConnection)
        {
            string tStart = new UTCDateTime(new DateTime(2026, 1, 1, 0, 0, 0, DateTimeKind.Utc)).SaveDateTimeWithMillisec;
            string tEnded = new UTCDateTime(DateTime.UtcNow.AddDays(-1)).SaveDateTimeWithMillisec;
            string tNoEnd = UTCDateTime.MaxDateTime.SaveDateTimeWithMillisec;
            string tNow = UTCDateTime.NowDateTime.SaveDateTimeWithMillisec;
            string tInitial = UTCDateTime.InitialDateTime.SaveDateTimeWithMillisec;
            string tNode = "INSERT INTO A01T VALUES (@p0, @p1, @p2, @p3, @p4, 1, 31, 10, 10, 10, 10, 0, 1, 1, 1, 1, 0, 1, 1, 1, 1, 30, 0, 0, 1, 0, 0, 'web', @p5, @p6)";
            doExecute(inConnection, tNode, "n1", "web01", "Web server", (int)AllowSalesNodeTypeCode.Windows_OnPremises, 0, tStart, tNoEnd);
            doExecute(inConnection, tNode, "n2", "db01", "Database", (int)AllowSalesNodeTypeCode.Linux_OnPremises, 0, tStart, tNoEnd);
            doExecute(inConnection, tNode, "n3", "app01", "App service", (int)AllowSalesNodeTypeCode.Windows_AzurePaaS, 1, tStart, tNoEnd);
            doExecute(inConnection, tNode, "n4", "old01", "Retired", (int)AllowSalesNodeTypeCode.Windows_OnPremises, 0, tStart, tEnded);
            string tMonitorNode = "INSERT INTO B01T VALUES (@p0, @p1, @p2, @p2, @p3, @p4)";
            doExecute(inConnection, tMonitorNode, "n1", (int)NodeStatusTypeCode.StatusNormal, tNow, tInitial, tNoEnd);
            doExecute(inConnection, tMonitorNode, "n2", (int)NodeStatusTypeCode.StatusWarning, tNow, tInitial, tNoEnd);
            doExecute(inConnection, tMonitorNode, "n3", (int)NodeStatusTypeCode.StatusError, tNow, tNow, tNoEnd);
            string tInstance = "INSERT INTO B03T VALUES (@p0, @p1, @p2)";
            doExecute(inConnection, tInstance, "n3", "role_IN_0", (int)NodeStatusTypeCode.StatusNormal);
            doExecute(inConnection, tInstance, "n3", "role_IN_1", (int)NodeStatusTypeCode.StatusError);
            doExecute(inConnection, tInstance, "n3", "role_IN_2", (int)NodeStatusTypeCode.StatusError);
            string tMessage = "INSERT INTO C01T VALUES (@p0, @p1, @p2, '', @p3, 1, 2, 0, 0, @p3, 'CPU0001', 'CPU busy', 'The CPU usage is over the threshold.')";
            doExecute(inConnection, tMessage, "n1", (int)ConsoleStatusTypeCode.Unconfirm, "m1", tNow);
            doExecute(inConnection, tMessage, "n1", (int)ConsoleStatusTypeCode.Unconfirm, "m2", tNow);
            doExecute(inConnection, tMessage, "n1", (int)ConsoleStatusTypeCode.Confirm, "m3", tNow);
            doExecute(inConnection, tMessage, "n3", (int)ConsoleStatusTypeCode.Unconfirm, "m4", tNow);
        }

        private static void doExecute(UCSDBConnectOwner inConnection, string inSQL, params object[] inValues)
        {
            using (SqlCommand tSqlCommand = new SqlCommand(inSQL, inConnection.Connection))
            {
                for (int i = 0; i < inValues.Length; i++)
                {
                    tSqlCommand.Parameters.AddWithValue("@p" + i, inValues[i]);
                }
                tSqlCommand.ExecuteNonQuery();
            }
        }
    }
}
