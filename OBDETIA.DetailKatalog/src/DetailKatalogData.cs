/*
 * Holds one detail catalog row as six strings, filled from raw strings, from a position with an
 * IFPAnchor, or from a position with an ISpacerBolt. The two object constructors take PosNo from
 * the position's name and build Name by passing the position geometry's sb_f in millimetres to the
 * part's DTKey. Thicke is read back out of Name.
 */
using System;
using System.Globalization;
using System.Linq;
using OBDETIA.Contracts;
using SellaVia.Measurement;

namespace OBDETIA.DetailKatalog
{
    public class DetailKatalogData
    {
        public DetailKatalogData(string posnr, string cat, string typ, string lg, string produktname, string name)
        {
            Categorie = cat;
            PosNo = posnr;
            Typ = typ;
            LastStufe = lg;
            // TrimEnd removes every trailing hyphen, so "ABC--" becomes "ABC".
            ProduktName = produktname.TrimEnd('-');
            Name = name;
        }

        public DetailKatalogData(IPosition pos, IFPAnchor obdetia)
        {
            PosNo = pos.Name;
            Categorie = "OBDETIA";
            Typ = obdetia.ObdetiaStr;
            // Prints the kN load group with one decimal in invariant culture, so 12.34 gives
            // "12.3" whatever the local settings.
            LastStufe = obdetia.LoadGroup[Pointload.kN].ToString("F1", CultureInfo.InvariantCulture);
            ProduktName = obdetia.NameWithLB;
            Name = obdetia.DTKey(pos.Geometry.sb_f[Linear.mm]);
        }
        
        public DetailKatalogData(IPosition pos, ISpacerBolt spacerBolt)
        {
            PosNo = pos.Name;
            Categorie = spacerBolt.Type.ToString();
            Typ = spacerBolt.TypeStr;
            if (spacerBolt.Thread.Contains("SL30") && Typ == "HFV") Typ = "HFVSL30";
            LastStufe = spacerBolt.LoadGroup[Pointload.kN].ToString("F1", CultureInfo.InvariantCulture);
            ProduktName = spacerBolt.Name;
            // This replaces the name outright, but the suffixes below are still appended to it.
            if (spacerBolt.Thread.Contains("SL30x2")) ProduktName = "HFV-SL30x2";

            // "LD-A" must be tested before "LD-", because any "LD-A…" value also starts with
            // "LD-".
            if (spacerBolt.LD.StartsWith("LD-A")) ProduktName += "+LD-A";
            else if (spacerBolt.LD.StartsWith("LD-")) ProduktName += "+LD";
            else if (spacerBolt.LD.StartsWith("LDOnSite")) ProduktName += "+OnSite";
            else if (spacerBolt.LD.StartsWith("HKZ")) ProduktName += "+HKZ";

            // The length checks mean a bare "HTA" or "HB" adds nothing, while "HTA1" adds "-HTA".
            if (spacerBolt.Fix2.Length > 3 && spacerBolt.Fix2.StartsWith("HTA")) ProduktName += "-HTA";
            else if (spacerBolt.Fix2.Length > 2 && spacerBolt.Fix2.StartsWith("HB")) ProduktName += "-HB";
            
            Name = spacerBolt.DTKey(pos.Geometry.sb_f[Linear.mm]);
        }

        /// <summary>
        /// Leaves every property null, so Thicke throws until Name is set.
        /// </summary>
        public DetailKatalogData() { }

        public string Categorie { get; set; }
        public string PosNo { get; set; }
        public string Typ { get; set; }
        public string LastStufe { get; set; }
        public string ProduktName { get; set; }
        public string Name { get; set; }

        public string Thicke
        {
            get
            {
                // Returns the second underscore segment, so "X_20_Y" gives "20"; a Name without
                // '_' gives "".
                var spl = Name.Split('_');
                if (spl.Count() > 1) return spl[1];
                return "";
            }
        }

    }
}
