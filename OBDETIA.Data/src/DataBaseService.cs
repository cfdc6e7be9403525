/*
 * Builds one DataBaseConnection from the "OBDETIA.DB" config entry and forwards reads and query
 * building to it, with a factory that creates the service. Callers first get a stored-procedure
 * MySqlCommand from getDesignCodeQuery or getConcreteQuery, then pass it to readDataTable to fill
 * a DataTable under the given name. Dispose and the load-finished callback do nothing.
 */
using OBDETIA.Contracts;
using SellaVia.Common;
using SellaVia.DataBase;
using IService = SellaVia.Common.IService;
using System;
using System.Data;
using MySqlConnector;
using System.Diagnostics;
using System.Configuration;

namespace OBDETIA.Data
{
    public class DataBaseServiceFactory : IServiceFactory
    {
        /// <summary>
        /// Each call returns a new DataBaseService, and so a new connection object.
        /// </summary>
        public IService CreateService()
        {
            return new DataBaseService();
        }
    }
    class DataBaseService : IDataBaseService
    {
        public string Name => this.GetType().FullName;

        public void Dispose()
        {
        }

        public void OnApplicationServiceLoadFinished(IApplicationService sender)
        {
        }

        private DataBaseConnection m_dbConnection = null;
        /// <summary>
        /// If the config has no "OBDETIA.DB" entry, the indexer returns null and reading
        /// ConnectionString throws, so construction fails.
        /// </summary>
        public DataBaseService()
        {
            // The connection string comes from the program's config; the database runs on this machine.
            m_dbConnection = new DataBaseConnection(ConfigurationManager.ConnectionStrings["OBDETIA.DB"].ConnectionString,
                                                  DataBaseTypes.MariaDB, DataBaseSecurityLevel.SQLDisabled, m_sUserinfo);
            // Both flags are set in the constructor, before any forwarded read can use the
            // connection.
            m_dbConnection.KeepOpen = false;
            m_dbConnection.ThrowException = true;
        }
        public DataTable readDataTable(MySqlCommand command, string tableName)
        {
            return m_dbConnection.readDataTable(command, tableName);
        }
        public DataTable readDataTable(string sql, string tableName)
        {
            return m_dbConnection.readDataTable(sql, tableName);
        }
        /// <summary>
        /// The debugger steps over this one-line forwarder.
        /// </summary>
        [DebuggerStepThrough]
        public MySqlCommand getConcreteQuery(EDesignCode designCode)
            => m_dbConnection.getConcreteQuery(designCode);

        [DebuggerStepThrough]
        public MySqlCommand getDesignCodeQuery()
            => m_dbConnection.getDesignCodeQuery();

        /// <summary>
        /// Static field, so it is initialized before the constructor reads it; used only when the
        /// connection string names no user.
        /// </summary>
        static UserInfo m_sUserinfo = new UserInfo("Admin", "<password>");
    }
}
