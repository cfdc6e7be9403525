namespace SellaVia.Common
{
    /// <summary>
    /// Marks a trace switch that a debug window may change; the object is a System.Diagnostics.TraceSwitch.
    /// </summary>
    public interface ITraceSwitch
    {
    }
}
