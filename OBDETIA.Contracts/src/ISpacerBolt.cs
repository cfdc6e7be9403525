/*
 * One spacer bolt, of which IPosition holds four: SpacerBoltTL, TR, BL and BR. Kat picks an
 * ESuportArt and Type an EHorizontalAnchorType, both None when unset. Positions, loads and
 * resistances are measurement properties, while order numbers, thread and fixings are strings.
 */
using SellaVia.Measurement;
using System.ComponentModel;
using SellaVia.Data;

namespace OBDETIA.Contracts
{
    public interface ISpacerBolt : INotifyPropertyChanged, IDataXMLValues
    {
        IMeasurementProperty<Linear> x { get; set; }

        IMeasurementProperty<Linear> y { get; set; }

        ESuportArt Kat { get; set; }

        EHorizontalAnchorType Type { get; set; }

        string TypeStr { get; }

        IMeasurementProperty<Pointload> LoadGroup { get; set; }

        IMeasurementProperty<Pointload> Frd { get; set; }

        IMeasurementProperty<Pointload> LoadDg { get; set; }

        IMeasurementProperty<Pointload> LoadDwd { get; set; }

        IMeasurementProperty<Pointload> LoadDws { get; set; }

        string Thread { get; set; }

        string Material { get; set; }

        string Designation { get; set; }

        double Cavity { get; set; }

        double Length { get; set; }

        string Name { get; }

        EBasePt refPt { get; set; }

        string LD { get; set; }

        string orderNo { get; set; }

        string orderNoHFVB { get; set; }
        
        string orderNoLD { get; set; }

        string FavHFV { get; set; }

        IMeasurementProperty<Linear> Rmin { get; set; }

        /// <summary>
        /// SuctionLoad, LDFrd and Zrd, Nrdc, Nrdg and Nrdw are get-only, so callers change them
        /// only through the returned object's unit indexer; LiftOffLoad can be replaced whole.
        /// </summary>
        IMeasurementProperty<Pointload> SuctionLoad { get; }

        IMeasurementProperty<Pointload> LiftOffLoad { get; set; }

        IMeasurementProperty<Pointload> LDFrd { get; }

        /// <summary>
        /// The defaults false and 1 are compiled into each call site, so a change here reaches only
        /// callers compiled afterwards.
        /// </summary>
        void UpdateHFVFrd(double f, double gammaQ, bool IsdoppelHFV = false, double fac = 1);

        bool CalcDSLength();

        string HFV_B { get; set; }
        string Fix1 { get; set; }
        string Fix2 { get; set; }
        void clearResults();

        /// <summary>
        /// Takes the database service as an argument, as IFPAnchor.Initialize does, and reports
        /// success as a bool.
        /// </summary>
        bool CalcDSOrderNo(IDataBaseService DataBaseService);

        IMeasurementProperty<Pointload> Zrd { get; }
        IMeasurementProperty<Pointload> Nrdc { get; }
        IMeasurementProperty<Pointload> Nrdg { get; }
        IMeasurementProperty<Pointload> Nrdw { get; }

        string DTKey(double sb_f);

        bool Equals(ISpacerBolt obj);
    }
}
