// Stand-in for System.Data.SqlClient, the SQL Server client that the owner database is reached
// through. No registry here serves SQL Server, so these classes hand every call on to
// Microsoft.Data.Sqlite and the same SQL runs on a SQLite file. Only the members that the
// project calls are kept.
using System;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    /// <summary>
    /// A connection made from a connection string; for SQLite, "Data Source=path".
    /// </summary>
    public class SqlConnection : SqliteConnection
    {
        public SqlConnection(string inConnectionString)
        : base(inConnectionString)
        {
        }
    }

    /// <summary>
    /// A command over a connection; Parameters comes from SqliteCommand.
    /// </summary>
    public class SqlCommand : SqliteCommand
    {
        public SqlCommand(string inCommandText, SqlConnection inSqlConnection)
        : base(inCommandText, inSqlConnection)
        {
        }

        public new SqlDataReader ExecuteReader()
        {
            return new SqlDataReader(base.ExecuteReader());
        }
    }

    /// <summary>
    /// A forward-only reader over the rows of a command.
    /// </summary>
    public class SqlDataReader : IDisposable
    {
        private readonly SqliteDataReader m_SqliteDataReader;

        internal SqlDataReader(SqliteDataReader inSqliteDataReader)
        {
            m_SqliteDataReader = inSqliteDataReader;
        }

        public bool HasRows
        {
            get { return m_SqliteDataReader.HasRows; }
        }

        public bool Read()
        {
            return m_SqliteDataReader.Read();
        }

        public object this[int inOrdinal]
        {
            get { return m_SqliteDataReader[inOrdinal]; }
        }

        public object this[string inName]
        {
            get { return m_SqliteDataReader[inName]; }
        }

        public void Dispose()
        {
            m_SqliteDataReader.Dispose();
        }
    }
}
