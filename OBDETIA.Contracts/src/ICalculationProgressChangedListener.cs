using System.ComponentModel;

namespace OBDETIA.Contracts
{
    /// <summary>
    /// Derives from no listener interface, so it cannot be attached through IAttachableService as
    /// the other calculation listeners are.
    /// </summary>
    public interface ICalculationProgressChangedListener
    {
        /// <summary>
        /// raised when calculation progress was changed
        /// </summary>
        /// <param name="sender">the sending object</param>
        /// <param name="e">event arguments</param>
        void OnProgressChanged(object sender, ProgressChangedEventArgs e);
    }
}
