using OBDETIA.Contracts;

namespace OBDETIA.Calculation
{
    /// <summary>
    /// Tells the attached listeners that a calculation core has finished; the cores pass null as result.
    /// </summary>
    public delegate void CalculatedEventHandler(object sender, IResults result);

    /// <summary>
    /// Marks the core of the classic design code (statics of the panel on its anchors and spacer bolts).
    /// </summary>
    public interface ICalculationClassic : ICalculationBase
    {
    }

    /// <summary>
    /// Marks the core of the FEM design code (Z88).
    /// </summary>
    public interface ICalculationFEM : ICalculationBase
    {
    }

    /// <summary>
    /// A spacer bolt (Druckschraube) of table TAB_DS: thread, diameters, steel, the part lengths and which
    /// series (DS13, DS18, DS25) carry it, with its concrete values (embedment Hef, resistances Nrd_g and
    /// Nrd_w, minimum thickness, edge distance and spacing).
    /// </summary>
    public class Druckschraube
    {
        public Druckschraube(int Thread, double DS, double DK, double DSC, double FYK, double EMODUL, double e, double t, double LH,
                             bool DS13, bool DS18, bool DS25, double Hef, double Nrd_g, double Nrd_w, double Hmin, double Cmin, double Smin)
        {
            this.Thread = Thread; this.DS = DS; this.DK = DK; this.DSC = DSC; this.FYK = FYK; this.EMODUL = EMODUL;
            this.e = e; this.t = t; this.LH = LH; this.DS13 = DS13; this.DS18 = DS18; this.DS25 = DS25;
            this.Hef = Hef; this.Nrd_g = Nrd_g; this.Nrd_w = Nrd_w; this.Hmin = Hmin; this.Cmin = Cmin; this.Smin = Smin;
        }

        public int Thread { get; }
        public double DS { get; }
        public double DK { get; }
        public double DSC { get; }
        public double FYK { get; }
        public double EMODUL { get; }
        public double e { get; }
        public double t { get; }
        public double LH { get; }
        public bool DS13 { get; }
        public bool DS18 { get; }
        public bool DS25 { get; }
        public double Hef { get; }
        public double Nrd_g { get; }
        public double Nrd_w { get; }
        public double Hmin { get; }
        public double Cmin { get; }
        public double Smin { get; }
    }
}
