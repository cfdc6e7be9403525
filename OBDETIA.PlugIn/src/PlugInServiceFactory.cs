/*
 * Each call produces a new plug-in service, which reads its configuration on construction.
 */
using SellaVia.Common;

namespace OBDETIA.PlugIn
{
    public class PlugInServiceFactory : IServiceFactory
    {
        public IService CreateService()
        {
            return new PlugInService();
        }
    }
}
