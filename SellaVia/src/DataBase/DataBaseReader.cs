using System;
using System.Data;
using MySqlConnector;

namespace SellaVia.DataBase
{
    /// <summary>
    /// The kinds of database a <see cref="DataBaseReader"/> reads.
    /// </summary>
    public enum DataBaseTypes
    {
        /// <summary>MariaDB (or MySQL) through MySqlConnector; the data source is a connection string.</summary>
        MariaDB
    }

    /// <summary>
    /// The security level a caller hands a <see cref="DataBaseReader"/>; the reader takes it and does not use it.
    /// </summary>
    public enum DataBaseSecurityLevel
    {
        SQLDisabled
    }

    /// <summary>
    /// The user a reader logs on with when the data source names none.
    /// </summary>
    public class UserInfo
    {
        public UserInfo(string user, string password)
        {
            User = user;
            Password = password;
        }

        public string User { get; private set; }
        public string Password { get; private set; }
    }

    /// <summary>
    /// Reads tables from a database: plain SQL, or a prepared command (a stored procedure called by name with its
    /// parameters) that is given without a connection and gets the reader's.
    /// </summary>
    public class DataBaseReader
    {
        private readonly string m_connectionString;
        private MySqlConnection m_connection;

        public DataBaseReader(string dataSource, DataBaseTypes type, DataBaseSecurityLevel securityInfo, UserInfo userinfo)
        {
            MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder(dataSource);
            if (string.IsNullOrEmpty(builder.UserID) && userinfo != null)
            {
                builder.UserID = userinfo.User;
                builder.Password = userinfo.Password;
            }
            m_connectionString = builder.ConnectionString;
        }

        /// <summary>
        /// True keeps one connection open between reads; false opens and closes a connection per read.
        /// </summary>
        public bool KeepOpen { get; set; }

        /// <summary>
        /// True lets a failed read throw; false returns null for it.
        /// </summary>
        public bool ThrowException { get; set; }

        public DataTable readDataTable(string sql, string tableName)
        {
            return readDataTable(new MySqlCommand(sql), tableName);
        }

        public DataTable readDataTable(MySqlCommand command, string tableName)
        {
            MySqlConnection connection = null;
            try
            {
                connection = KeepOpen && m_connection != null ? m_connection : new MySqlConnection(m_connectionString);
                if (connection.State != ConnectionState.Open)
                    connection.Open();
                command.Connection = connection;
                DataTable table = new DataTable(tableName);
                using (MySqlDataAdapter adapter = new MySqlDataAdapter(command))
                    adapter.Fill(table);
                return table;
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.Message, "DataBaseReader");
                if (ThrowException)
                    throw;
                return null;
            }
            finally
            {
                command.Connection = null;
                if (KeepOpen)
                    m_connection = connection;
                else if (connection != null)
                    connection.Dispose();
            }
        }
    }
}
