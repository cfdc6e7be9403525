namespace OBDETIA.Contracts
{
    /// <summary>
    /// Listener that receives the results object after an anchor position has been calculated.
    /// </summary>
    public interface ICalculationCalculatedListener : ICalculationServiceListener, IServiceListener
    {
        /// <summary>
        /// raised when anchor position was calculated
        /// </summary>
        /// <param name="sender">the sending object</param>
        /// <param name="result">the calculated results</param>
        void OnCalculated(object sender, IResults result);
    }
}
