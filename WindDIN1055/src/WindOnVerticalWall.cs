using System;
using SellaVia.Measurement;

namespace WindDIN1055_4_2005_03
{
    /// <summary>
    /// Wind load on a vertical wall of a building with a rectangular plan after DIN 1055-4:2005-03:
    /// the velocity pressure q by the simplified rule for buildings up to 25 m (section 10.2, table 2),
    /// the external pressure coefficient cpe of the wall region (section 12.1.2, table 3) and
    /// we = cpe · q. h is the building height, b its width across the wind, d its depth along the
    /// wind and A the load area of the part carried.
    /// </summary>
    public class WindOnVerticalWall
    {
        /// <summary>
        /// The regions of table 3: A, B, C on the walls parallel to the wind (A at the windward edge),
        /// windowardDeep the windward wall (region D), E the leeward wall.
        /// </summary>
        public enum WallRegionType { A, B, C, windowardDeep, E }

        /// <summary>
        /// Wind zones 1 to 4 of the zone map (Z0 = zone 1 ... Z3 = zone 4).
        /// </summary>
        public enum WindZoneType { Z0, Z1, Z2, Z3 }

        /// <summary>
        /// The location columns of table 2: I inland, II coast (a strip 5 km wide) and the Baltic Sea
        /// islands, III the North Sea islands. Zone 1 has only I, zones 2 and 3 I and II, zone 4 all three.
        /// </summary>
        public enum GeneralRuleGroundCategoryType { I, II, III }

        /// <summary>
        /// Table 2, q in kN/m² by zone and location for h ≤ 10 m, 10 m &lt; h ≤ 18 m, 18 m &lt; h ≤ 25 m;
        /// null where the table has no entry (the North Sea islands give only h ≤ 10 m).
        /// </summary>
        private static readonly double[][][] s_q =
        {
            new[] { new[] { 0.50, 0.65, 0.75 }, null, null },
            new[] { new[] { 0.65, 0.80, 0.90 }, new[] { 0.85, 1.00, 1.10 }, null },
            new[] { new[] { 0.80, 0.95, 1.10 }, new[] { 1.05, 1.20, 1.30 }, null },
            new[] { new[] { 0.95, 1.15, 1.30 }, new[] { 1.25, 1.40, 1.55 }, new[] { 1.40 } },
        };
        private static readonly double[] s_heightLimits = { 10, 18, 25 };

        /// <summary>
        /// Table 3 rows h/d ≤ 0.25, h/d = 1, h/d ≥ 5; per region (in WallRegionType order) cpe,10 then
        /// cpe,1 for each row. Between the rows h/d is interpolated linearly.
        /// </summary>
        private static readonly double[] s_hdRows = { 0.25, 1, 5 };
        private static readonly double[][] s_cpe10 =
        {
            new[] { -1.2, -1.2, -1.4 },
            new[] { -0.8, -0.8, -0.8 },
            new[] { -0.5, -0.5, -0.5 },
            new[] { 0.7, 0.8, 0.8 },
            new[] { -0.3, -0.5, -0.5 },
        };
        private static readonly double[][] s_cpe1 =
        {
            new[] { -1.4, -1.4, -1.7 },
            new[] { -1.1, -1.1, -1.1 },
            new[] { -0.5, -0.5, -0.7 },
            new[] { 1.0, 1.0, 1.0 },
            new[] { -0.3, -0.5, -0.7 },
        };

        private readonly Linear m_h = Linear.Create(10, Linear.m);
        private readonly Linear m_b = Linear.Create(10, Linear.m);
        private readonly Linear m_d = Linear.Create(10, Linear.m);
        private readonly Surface m_A = Surface.Create(1, Surface.m2);

        public WallRegionType WallRegion { get; set; }

        public WindZoneType WindZone { get; set; }

        public GeneralRuleGroundCategoryType GeneralRuleGroundCategory { get; set; }

        public double get_h(MeasurementUnit<Linear> unit)
        {
            return m_h[unit];
        }

        public void set_h(MeasurementUnit<Linear> unit, double value)
        {
            m_h[unit] = value;
        }

        public double get_b(MeasurementUnit<Linear> unit)
        {
            return m_b[unit];
        }

        public void set_b(MeasurementUnit<Linear> unit, double value)
        {
            m_b[unit] = value;
        }

        public double get_d(MeasurementUnit<Linear> unit)
        {
            return m_d[unit];
        }

        public void set_d(MeasurementUnit<Linear> unit, double value)
        {
            m_d[unit] = value;
        }

        public double get_A(MeasurementUnit<Surface> unit)
        {
            return m_A[unit];
        }

        public void set_A(MeasurementUnit<Surface> unit, double value)
        {
            m_A[unit] = value;
        }

        /// <summary>
        /// External pressure coefficient of WallRegion for h/d and the load area A:
        /// cpe,1 for A ≤ 1 m², cpe,10 for A ≥ 10 m², cpe,1 + (cpe,10 - cpe,1)·lg A between.
        /// </summary>
        public double cpe
        {
            get
            {
                double d = m_d[Linear.m];
                if (d <= 0)
                    throw new InvalidOperationException("The depth d must be greater than 0.");
                double hd = m_h[Linear.m] / d;
                int region = (int)WallRegion;
                double cpe10 = Interpolate(s_cpe10[region], hd);
                double cpe1 = Interpolate(s_cpe1[region], hd);
                double a = m_A[Surface.m2];
                if (a <= 1)
                    return cpe1;
                if (a >= 10)
                    return cpe10;
                return cpe1 + (cpe10 - cpe1) * Math.Log10(a);
            }
        }

        private static double Interpolate(double[] values, double hd)
        {
            if (hd <= s_hdRows[0])
                return values[0];
            for (int i = 1; i < s_hdRows.Length; i++)
                if (hd <= s_hdRows[i])
                    return values[i - 1] + (values[i] - values[i - 1]) * (hd - s_hdRows[i - 1]) / (s_hdRows[i] - s_hdRows[i - 1]);
            return values[values.Length - 1];
        }

        /// <summary>
        /// Velocity pressure at the building height h.
        /// </summary>
        public double get_qz(MeasurementUnit<Distributedload> unit)
        {
            return qzCalculation(m_h, unit);
        }

        /// <summary>
        /// Velocity pressure of table 2 for the zone and location at height h. Throws where the table
        /// has no value: above 25 m, above 10 m on the North Sea islands, or a location the zone lacks.
        /// </summary>
        public double qzCalculation(Linear h, MeasurementUnit<Distributedload> unit)
        {
            double[] row = s_q[(int)WindZone][(int)GeneralRuleGroundCategory];
            if (row == null)
                throw new InvalidOperationException(string.Format(
                    "DIN 1055-4 table 2 has no location {0} in wind zone {1}.", GeneralRuleGroundCategory, (int)WindZone + 1));
            double height = h[Linear.m];
            int index = 0;
            while (index < s_heightLimits.Length && height > s_heightLimits[index])
                index++;
            if (index >= row.Length)
                throw new ArgumentOutOfRangeException("h", height, string.Format(
                    "The simplified velocity pressure of DIN 1055-4 applies up to {0} m here.", s_heightLimits[row.Length - 1]));
            return Distributedload.Create(row[index], Distributedload.kN_m2)[unit];
        }

        /// <summary>
        /// Wind pressure on the wall at height h: we = cpe · q(h).
        /// </summary>
        public double weCalculation(Linear h, MeasurementUnit<Distributedload> unit)
        {
            return cpe * qzCalculation(h, unit);
        }
    }
}
