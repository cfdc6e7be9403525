using System.Globalization;
using System.Windows.Media;

namespace OBDETIA.ViewModel
{
    /// <summary>
    /// A language offered for selection: its culture, display name and flag.
    /// </summary>
    public class Country
    {
        public Country(CultureInfo cultureInfo, string displayName, ImageSource flag)
        {
            CultureInfo = cultureInfo;
            DisplayName = displayName;
            Flag = flag;
        }

        public CultureInfo CultureInfo { get; private set; }

        public string DisplayName { get; private set; }

        public ImageSource Flag { get; private set; }

        /// <summary>
        /// Lists without an item template show the display name.
        /// </summary>
        public override string ToString()
        {
            return DisplayName;
        }
    }
}
