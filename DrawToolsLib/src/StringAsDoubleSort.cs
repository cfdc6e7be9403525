/*
 * Orders numeric strings by their parsed double value, treating values closer than 0.0001 as equal
 * and unparseable strings as zero.
 */
namespace DrawToolsLib
{
    using System.Collections.Generic;

    public class StringAsDoubleSort : IComparer<string>
    {
        public int Compare(string A, string B)
        {
            var sTol = 0.0001;
            double.TryParse(A, out var dA);
            double.TryParse(B, out var dB);
            if (dA == dB) return 0;
            if (System.Math.Abs(dA - dB) < sTol) return 0;
            if (dA > dB) return 1;
            return -1;
        }
    }
}
