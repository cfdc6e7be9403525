namespace OBDETIA.Contracts
{
    /// <summary>
    /// Marker of every client that a service notifies; IAttachableService.attach takes one.
    /// </summary>
    public interface IServiceListener
    {
    }

    /// <summary>
    /// Marker of the calculation service's clients; attach subscribes each listener interface the
    /// client implements (calculated, started, cleared, progress changed).
    /// </summary>
    public interface ICalculationServiceListener : IServiceListener
    {
    }
}
