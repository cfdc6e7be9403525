namespace SellaVia.Z88
{
    /// <summary>
    /// Marker of every client that listens to a service.
    /// </summary>
    public interface IServiceListener
    {
    }

    /// <summary>
    /// Marker base of the four Z88 calculation listener interfaces; Z88Calculation.attach/detach
    /// subscribe each notification the client implements.
    /// </summary>
    public interface IZ88CalculationServiceListener : IServiceListener
    {
    }
}
