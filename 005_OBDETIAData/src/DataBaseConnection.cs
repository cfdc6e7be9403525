using OBDETIA.Contracts;
using SellaVia.DataBase;
using System.Data;
using System.Data.OleDb;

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
        public OleDbCommand getDesignCodeQuery()
        {
            OleDbCommand cmd = new OleDbCommand("qryDesignCodes");
            cmd.CommandType = CommandType.StoredProcedure;

            return cmd;
        }

        public OleDbCommand getConcreteQuery(EDesignCode designCode)
        {
            OleDbCommand cmd = new OleDbCommand("qryConcretesByDesignCode");
            cmd.CommandType = CommandType.StoredProcedure;

            // The enum value is passed as the parameter; OleDb binds stored query parameters by
            // position, not by the name given here.
            cmd.Parameters.AddWithValue("@DesignCodeID", designCode);
            return cmd;
        }
    }
}
