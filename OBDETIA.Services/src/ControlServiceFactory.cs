/*
 * Configuration-named factory that creates a new ControlService on each call.
 */
namespace OBDETIA.Services
{
	using SellaVia.Common;

	public class ControlServiceFactory : IServiceFactory
	{
		#region IServiceFactory Members

		public IService CreateService()
		{
			return new ControlService();
		}

		#endregion
	}
}
