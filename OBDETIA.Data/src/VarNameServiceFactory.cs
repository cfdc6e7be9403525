/*
 * Lets the host create a VarNameService through the shared IServiceFactory contract, one new
 * instance per CreateService call.
 */
using OBDETIA.Contracts;
using SellaVia.Common;
using SellaVia.DataBase;
using IService = SellaVia.Common.IService;
using MySqlConnector;

namespace OBDETIA.Data
{
    public class VarNameServiceFactory : IServiceFactory
    {
        public IService CreateService()
        {
            return new VarNameService();
        }
    }
}
