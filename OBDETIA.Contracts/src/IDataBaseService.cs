using System.Data;
using MySqlConnector;

namespace OBDETIA.Contracts
{
    /// <summary>
    /// Prepared queries for the design code and concrete tables.
    /// </summary>
    public interface IDataBaseCommandProvider
    {
        MySqlCommand getDesignCodeQuery();
        MySqlCommand getConcreteQuery(EDesignCode designCode);
    }

    /// <summary>
    /// readDataTable names the returned DataTable after tableName.
    /// </summary>
    public interface IDataBaseConnection : IDataBaseCommandProvider
    {
        DataTable readDataTable(string sql, string tableName);
        DataTable readDataTable(MySqlCommand command, string tableName);
    }

    /// <summary>
    /// The database service: a service that is also the connection to the program's database.
    /// </summary>
    public interface IDataBaseService : IService, IDataBaseConnection
    {
    }
}
