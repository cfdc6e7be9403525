using OBDETIA.Contracts;
using SellaVia.Common;
using SellaVia.DataBase;
using System;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Reflection;

namespace OBDETIA.Data
{
    public class DataBaseServiceFactory : IServiceFactory
    {
        public IService CreateService()
        {
            return new DataBaseService();
        }
    }
    class DataBaseService : IDataBaseService
    {
        /// <summary>
        /// The full type name is the service name, so renaming or moving the class changes it.
        /// </summary>
        public string Name => this.GetType().FullName;

        public void Dispose()
        {
        }

        public void OnApplicationServiceLoadFinished(IApplicationService sender)
        {
        }

        private DataBaseConnection m_dbConnection = null;
        public DataBaseService()
        {
            string filePath = Assembly.GetExecutingAssembly().Location;
            // Cuts the path at the last backslash, leaving the assembly's folder so the database
            // is found next to the program.
            filePath = filePath.Substring(0, filePath.LastIndexOf('\\'));

            m_dbConnection = new DataBaseConnection(filePath+"\\OBDETIA.DB.mdb", DataBaseTypes.ACCESS2003
                                                  ,DataBaseSecurityLevel.SQLDisabled, m_sUserinfo);
            // KeepOpen false means the file is not held open between reads; ThrowException makes
            // read failures throw instead of failing silently.
            m_dbConnection.KeepOpen = false;
            m_dbConnection.ThrowException = true;
        }
        public DataTable readDataTable(OleDbCommand command, string tableName)
        {
            return m_dbConnection.readDataTable(command, tableName);
        }
        public DataTable readDataTable(string sql, string tableName)
        {
            return m_dbConnection.readDataTable(sql, tableName);
        }
        [DebuggerStepThrough]
        public OleDbCommand getConcreteQuery(EDesignCode designCode)
            => m_dbConnection.getConcreteQuery(designCode);

        [DebuggerStepThrough]
        public OleDbCommand getDesignCodeQuery()
            => m_dbConnection.getDesignCodeQuery();

        /// <summary>
        /// Static field, so it is initialized before the constructor reads it at line 75.
        /// </summary>
        static UserInfo m_sUserinfo = new UserInfo("Admin", "<password>");
    }
}
