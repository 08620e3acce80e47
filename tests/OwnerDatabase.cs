/*
 * Builds a throwaway SQLite owner database for tests. The constructor runs the schema script
 * against a new temp file and then creates a UCSDBConnectOwner on the same connection string. The
 * Add methods each insert one row through Execute, binding their arguments to positional @p0, @p1
 * and so on. Dispose releases that connection before deleting the file.
 */
using System;
using System.IO;
using Microsoft.Data.Sqlite;
using lorrevia.com.Bridge.Common;
using lorrevia.com.UCS.Central;
using Xunit;

// The tests change shared settings and put them back, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace lorrevia.com.UCS.Json.Tests
{
    /// <summary>
    /// An owner database on a temporary SQLite file, made from the shipped schema OwnerDB.sql;
    /// rows go in with parameterized SQL.
    /// </summary>
    public sealed class OwnerDatabase : IDisposable
    {
        /// <summary>
        /// A fresh GUID in "N" form (32 hex digits, no dashes) gives each instance its own file, so
        /// instances never share rows.
        /// </summary>
        private readonly string m_Path = Path.Combine(Path.GetTempPath(), "owner-" + Guid.NewGuid().ToString("N") + ".db");

        /// <summary>
        /// The schema runs first, so its tables exist by the time Connection is created on the same
        /// file.
        /// </summary>
        public OwnerDatabase()
        {
            // The script is read from the test output directory, so OwnerDB.sql has to be copied
            // there. The whole script goes through one ExecuteNonQuery with no parameters.
            Execute(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "OwnerDB.sql")));
            Connection = new UCSDBConnectOwner(ConnectionString);
        }

        public string ConnectionString
        {
            // Pooling is off, so disposing a connection closes the file instead of keeping it in a
            // pool; otherwise the File.Delete in Dispose could find the file still open.
            get { return "Data Source=" + m_Path + ";Pooling=False"; }
        }

        public UCSDBConnectOwner Connection { get; private set; }

        public void Execute(string inSQL, params object[] inValues)
        {
            using (SqliteConnection tConnection = new SqliteConnection(ConnectionString))
            {
                tConnection.Open();
                SqliteCommand tCommand = new SqliteCommand(inSQL, tConnection);
                for (int i = 0; i < inValues.Length; i++)
                {
                    tCommand.Parameters.AddWithValue("@p" + i, inValues[i]);
                }
                tCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// A Windows node, agent on, whose messages are taken until inEndTime.
        /// </summary>
        public void AddNode(string inNodeID, UTCDateTime inEndTime, bool inMultiInstance = false, AllowSalesNodeTypeCode inType = AllowSalesNodeTypeCode.Windows_OnPremises)
        {
            // VALUES has no column list, so these literals depend on the exact column count and
            // order of the table in the schema script. @p4 stores the multi-instance flag as 1 or
            // 0, @p5 is a fixed start stamp and @p6 is inEndTime, all in SaveDateTimeWithMillisec
            // form.
            Execute("INSERT INTO A01T VALUES (@p0, @p1, @p2, @p3, @p4, 1, 31, 10, 10, 10, 10, 0, 1, 1, 0, 1, 1, 1, 1, 1, 1, 30, 0, 0, 1, 1, 0, 'web,prod', @p5, @p6)",
                inNodeID, "cd-" + inNodeID, "Node " + inNodeID, (int)inType, inMultiInstance ? 1 : 0,
                new UTCDateTime(new DateTime(2026, 1, 1, 0, 0, 0, DateTimeKind.Utc)).SaveDateTimeWithMillisec, inEndTime.SaveDateTimeWithMillisec);
        }

        public void AddMonitorNode(string inNodeID, NodeStatusTypeCode inStatus, UTCDateTime inHeartBeatTime)
        {
            // The heartbeat time fills both the third and fourth columns. The last two columns get
            // the InitialDateTime and MaxDateTime bounds.
            Execute("INSERT INTO B01T VALUES (@p0, @p1, @p2, @p3, @p4, @p5)", inNodeID, (int)inStatus,
                inHeartBeatTime.SaveDateTimeWithMillisec, inHeartBeatTime.SaveDateTimeWithMillisec,
                UTCDateTime.InitialDateTime.SaveDateTimeWithMillisec, UTCDateTime.MaxDateTime.SaveDateTimeWithMillisec);
        }

        public void AddInstance(string inNodeID, string inInstanceID, NodeStatusTypeCode inStatus)
        {
            Execute("INSERT INTO B03T VALUES (@p0, @p1, @p2)", inNodeID, inInstanceID, (int)inStatus);
        }

        public void AddMessage(string inNodeID, ConsoleStatusTypeCode inStatus)
        {
            // The stamp is taken once, so both uses of @p3 get the same value. A new GUID per call
            // makes two messages for the same node differ in that column.
            string tNow = UTCDateTime.NowDateTime.SaveDateTimeWithMillisec;
            Execute("INSERT INTO C01T VALUES (@p0, @p1, @p2, '', @p3, 1, 2, 0, 0, @p3, 'CPU0001', 'CPU busy', 'over')",
                inNodeID, (int)inStatus, Guid.NewGuid().ToString("N"), tNow);
        }

        public void Dispose()
        {
            // The connection is disposed before the delete so it no longer uses the file.
            Connection.Dispose();
            File.Delete(m_Path);
        }
    }
}
