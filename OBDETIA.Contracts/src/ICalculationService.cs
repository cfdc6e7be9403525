namespace OBDETIA.Contracts
{
    /// <summary>
    /// The entry point the application uses to drive the selected calculation core and notify
    /// attached listeners.
    /// </summary>
    public interface ICalculationService : IAttachableService<ICalculationServiceListener>, System.ComponentModel.INotifyPropertyChanged
    {
        bool IsSuccessful { get; }

        /// <summary>
        /// starts the calculation
        /// </summary>
        void Start();

        /// <summary>
        /// returns true if calculation is currently executing
        /// </summary>
        bool IsBusy { get; }

        /// <summary>
        /// clears the calculation
        /// </summary>
        void Clear();

        /// <summary>
        /// cancels the running calculation
        /// </summary>
        void Cancel();

        ///<summary>
        /// displays result
        /// </summary>
        void ShowResults();

        /// <summary>
        /// check the input selected for calculation and clear results if selection is invalid
        /// </summary>
        void CheckSelection();

        /// <summary>
        /// starts autoselection
        /// </summary>
        void Autoselection();

        /// <summary>
        /// currently selected Calculation core
        /// </summary>
        ICalculationBase SelectedCalculationCore { get; }

        /// <summary>
        /// gets the application service handle
        /// </summary>
        IApplicationService GetApplicationService { get; }
    }
}
