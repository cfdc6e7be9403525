using OBDETIA.Contracts;
using SellaVia.DataBase;
using System.Data;
using MySqlConnector;

namespace OBDETIA.Data
{
    class DataBaseConnection : DataBaseReader, IDataBaseConnection
    {
        public DataBaseConnection(string dataSource, DataBaseTypes type, DataBaseSecurityLevel securityInfo, UserInfo userinfo)
            :base(dataSource, type, securityInfo, userinfo)
        {
        }

        /// <summary>
        /// Returns a command with no connection attached; the caller passes it to readDataTable.
        /// </summary>
        public MySqlCommand getDesignCodeQuery()
        {
            MySqlCommand cmd = new MySqlCommand("qryDesignCodes");
            cmd.CommandType = CommandType.StoredProcedure;

            return cmd;
        }

        public MySqlCommand getConcreteQuery(EDesignCode designCode)
        {
            MySqlCommand cmd = new MySqlCommand("qryConcretesByDesignCode");
            cmd.CommandType = CommandType.StoredProcedure;

            // The enum value is passed as the parameter; MySqlConnector binds stored procedure
            // parameters by name, so the name is the procedure's parameter name.
            cmd.Parameters.AddWithValue("@DesignCodeID", designCode);
            return cmd;
        }
    }
}
