using System;

namespace SellaVia.Services
{
    /// <summary>
    /// Marks a service that calculates the current model.
    /// </summary>
    public interface ICalculationService
    {
    }

    /// <summary>
    /// Tells the listeners of a finished calculation whether it succeeded.
    /// </summary>
    public class CalculationEventArgs : EventArgs
    {
        public bool IsSuccessful { get; set; }
    }
}
