using OBDETIA.Contracts;
using SellaVia.Common;
using SellaVia.DataBase;
using System.Data.OleDb;

namespace OBDETIA.Data
{
    public class VarNameServiceFactory : IServiceFactory
    {
        /// <summary>
        /// Each call returns a new VarNameService instance.
        /// </summary>
        public IService CreateService()
        {
            return new VarNameService();
        }
    }
}
