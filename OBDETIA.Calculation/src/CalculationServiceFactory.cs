using SellaVia.Common;       // to see the interface of IService and IServiceFactory

namespace OBDETIA.Calculation
{
    /// <summary>
    /// This class implements the IServiceFactory to Create a instanz of CalculationService
    /// </summary>
    public class CalculationServiceFactory : IServiceFactory
    {
        /// <summary>
        ///  with CreateService() serviceFactory can create CalcServive instance
        /// </summary>
        /// <returns>Returns calculation service instance (IService)</returns>
        public IService CreateService()
        {
            // Each call returns a new instance; the factory keeps no shared service.
            return new CalculationService();
        }
	}
}
