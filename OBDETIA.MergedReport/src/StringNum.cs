using System;
using System.Collections.Generic;

namespace OBDETIA
{
    /// <summary>
    /// Splits a name into alternating text and number runs for natural sorting. A text run always
    /// comes first and is empty when the name starts with a digit, so "12a" gives texts "", "a" and
    /// number 12. Both position trees sort with it: the detail catalogue's (OBDETIA.DetailKatalog) and the merged
    /// report's (OBDETIA.MergedReport).
    /// </summary>
    public class StringNum : IComparable<StringNum>
    {
        private List<string> _strings;
        private List<int> _numbers;

        public StringNum(string value)
        {
            _strings = new List<string>();
            _numbers = new List<int>();

            int start = 0;
            bool isNumber = false;

            while (start < value.Length)
            {
                int length = 0;
                while (start + length < value.Length && char.IsDigit(value[start + length]) == isNumber)
                {
                    length++;
                }
                if (isNumber)
                {
                    _numbers.Add(int.Parse(value.Substring(start, length)));
                }
                else
                {
                    _strings.Add(value.Substring(start, length));
                }
                start += length;
                isNumber = !isNumber;
            }
        }
        /// <summary>
        /// Compares text run i, then number run i, in turn. "Pos9" against "Pos10": texts "Pos"
        /// match, then 9 &lt; 10, so "Pos9" sorts first. When one name runs out of runs while all
        /// earlier runs match, the shorter name sorts first.
        /// </summary>
        public int CompareTo(StringNum other)
        {
            int i = 0;
            while (i < _strings.Count && i < other._strings.Count)

            {

                int cmp = _strings[i].CompareTo(other._strings[i]);
                if (cmp != 0) return cmp;
                if (i < _numbers.Count && i < other._numbers.Count)
                {
                    cmp = _numbers[i].CompareTo(other._numbers[i]);
                    if (cmp != 0) return cmp;
                }
                else
                {
                    return (i == _numbers.Count && i == other._numbers.Count) ? 0
                        : i == _numbers.Count ? -1 : 1;
                }
                i++;

            }
            return (i == _strings.Count && i == other._strings.Count) ? 0
                : i == _strings.Count ? -1 : 1;
        }

    }
}
