using System;
using System.Data.SqlClient;

namespace lorrevia.com.UCS.Central
{
    /// <summary>
    /// The open connection to one owner's database, made from its connection string.
    /// </summary>
    public class UCSDBConnectOwner : IDisposable
    {
        public UCSDBConnectOwner(string inConnectionString)
        {
            Connection = new SqlConnection(inConnectionString);
            Connection.Open();
        }

        public SqlConnection Connection { get; private set; }

        public void Dispose()
        {
            Connection.Dispose();
        }
    }

    public static class DBControl
    {
        /// <summary>
        /// A column value as text; null or DBNull gives an empty string.
        /// </summary>
        public static string GetDBString(object inValue)
        {
            if (inValue == null || inValue is DBNull)
            {
                return string.Empty;
            }
            return Convert.ToString(inValue, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
