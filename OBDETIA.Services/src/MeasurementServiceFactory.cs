/*
 * Factory that creates a fresh MeasurementService each time CreateService is called.
 */
namespace OBDETIA.Services
{
	using SellaVia.Common;

	public class MeasurementServiceFactory : IServiceFactory
	{
		#region IServiceFactory Members

		public IService CreateService()
		{
			return new MeasurementService();
		}

		#endregion
	}
}
