using System;

namespace OBDETIA.Contracts
{
    /// <summary>
    /// Listener raised when a calculation run begins.
    /// </summary>
    public interface ICalculationStartedListener : ICalculationServiceListener, IServiceListener
    {
        /// <summary>
        /// raised when calculation was started
        /// </summary>
        /// <param name="sender">the sending object</param>
        /// <param name="e">event arguments</param>
        void OnStarted(object sender, EventArgs e);
    }
}
