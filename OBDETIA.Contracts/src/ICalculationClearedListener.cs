using System;

namespace OBDETIA.Contracts
{
    /// <summary>
    /// Listener told when the calculation and its results have been cleared.
    /// </summary>
    public interface ICalculationClearedListener : ICalculationServiceListener, IServiceListener
    {
        /// <summary>
        /// raised when calculation and result was cleared
        /// </summary>
        /// <param name="sender">the sending object</param>
        /// <param name="e">event arguments</param>
        void OnCleared(object sender, EventArgs e);
    }
}
