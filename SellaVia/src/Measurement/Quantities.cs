using System;

namespace SellaVia.Measurement
{
    // Factors: number of the unit in one SI base unit (m, N, N/m², m²).

    [Serializable]
    public class Linear : MeasurementBase<Linear, MeasurementUnit<Linear>>
    {
        public static readonly MeasurementUnit<Linear> mm = new MeasurementUnit<Linear>("mm", 1000m);
        public static readonly MeasurementUnit<Linear> cm = new MeasurementUnit<Linear>("cm", 100m);
        public static readonly MeasurementUnit<Linear> m = new MeasurementUnit<Linear>("m", 1m);
    }

    [Serializable]
    public class Pointload : MeasurementBase<Pointload, MeasurementUnit<Pointload>>
    {
        public static readonly MeasurementUnit<Pointload> N = new MeasurementUnit<Pointload>("N", 1m);
        public static readonly MeasurementUnit<Pointload> kN = new MeasurementUnit<Pointload>("kN", 0.001m);
    }

    [Serializable]
    public class Distributedload : MeasurementBase<Distributedload, MeasurementUnit<Distributedload>>
    {
        public static readonly MeasurementUnit<Distributedload> kN_m2 = new MeasurementUnit<Distributedload>("kN/m²", 0.001m);
        public static readonly MeasurementUnit<Distributedload> N_mm2 = new MeasurementUnit<Distributedload>("N/mm²", 0.000001m);
        public static readonly MeasurementUnit<Distributedload> MN_m2 = new MeasurementUnit<Distributedload>("MN/m²", 0.000001m);
    }

    [Serializable]
    public class Surface : MeasurementBase<Surface, MeasurementUnit<Surface>>
    {
        public static readonly MeasurementUnit<Surface> m2 = new MeasurementUnit<Surface>("m²", 1m);
        public static readonly MeasurementUnit<Surface> cm2 = new MeasurementUnit<Surface>("cm²", 10000m);
    }

    /// <summary>
    /// Mass (base kg); no unit is used yet.
    /// </summary>
    [Serializable]
    public class Mass : MeasurementBase<Mass, MeasurementUnit<Mass>>
    {
    }

    /// <summary>
    /// Volume (base m³); no unit is used yet.
    /// </summary>
    [Serializable]
    public class Volume : MeasurementBase<Volume, MeasurementUnit<Volume>>
    {
    }

    /// <summary>
    /// Marks the service that holds the program's main units.
    /// </summary>
    public interface IMeasurementBaseService
    {
    }
}
