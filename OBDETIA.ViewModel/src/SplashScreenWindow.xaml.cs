/*
 * Builds the list of selectable countries for the splash screen and stores the chosen culture. The
 * constructor runs InitializeCountries. It keeps only the language-region cultures returned by
 * LanguageCollector, gives each one a flag image and preselects the stored culture or the
 * current-thread culture. The view binds to Countries and SelectedCountryIndex. Start then writes
 * the selected culture's name under the same Culture/CurrentCulture setting that
 * InitializeCountries reads, so that choice is preselected the next time. FrmRegVisibility is
 * worked out from the registration object each time it is read.
 */
using SellaVia;
using SellaVia.Globalization;
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SellaVia.SoftReg;

namespace OBDETIA.ViewModel
{
    /// <summary>
    /// Represents a viewmodel for the splash screen.
    /// </summary>
    public class SplashScreenViewModel : ViewModelBase
    {
        #region Private fields
        private ObservableCollection<Country> countries = new ObservableCollection<Country>();
        /// <summary>
        /// -1 means nothing is selected yet; InitializeCountries sets it through the property,
        /// which only accepts values that pass isValidIndex.
        /// </summary>
        private int selectedCountryIndex = -1;
        /// <summary>
        /// The registration object is built once per instance and is read only by FrmRegVisibility.
        /// </summary>
        private IHDSoftReg softReg = SRFactory.SoftReg("<product-id>", "<product-key>");
        #endregion

        #region Constructor
        /// <summary>
        /// Constructs an instance of SplashScreenViewModel class.
        /// </summary>
        public SplashScreenViewModel()
        {
            InitializeCountries();
        }
        #endregion

        #region Public properites
        public ObservableCollection<Country> Countries
        {
            get { return countries; }
        }

        /// <summary>
        /// Represents the title
        /// </summary>
        public string Window_Header
        {
            get { return OBDETIA.ViewModel.Resources.SplashScreenResource.DalnonoOBDETIA; }
        }

        /// <summary>
        /// Represents the start.
        /// </summary>
        public string Start_Description
        {
            get { return OBDETIA.ViewModel.Resources.SplashScreenResource.Start; }
        }

        public int SelectedCountryIndex
        {
            get { return selectedCountryIndex; }
            set
            {
                // The value is stored only when isValidIndex accepts it for the current Count and
                // it differs from the stored index, so a rejected or repeated value raises no
                // change notification.
                if (isValidIndex(value, countries.Count) && value != selectedCountryIndex)
                {
                    selectedCountryIndex = value;
                    firePropertyChangedEvent("SelectedCountryIndex");
                }
            }
        }

        public Visibility FrmRegVisibility
        {
            // Visible when registration is not OK or RemainingTerm is below 30, so 29 gives
            // Visible and 30 gives Hidden. No change notification is raised, so the value is
            // worked out again only when a binding reads it.
            get { if (this.softReg.IsOk == false || this.softReg.RemainingTerm < 30) return Visibility.Visible; else return Visibility.Hidden; }
        }
        #endregion

        #region Private methods
        private void InitializeCountries()
        {
            var collector = new LanguageCollector();
            int temp = 0;
            CultureInfoDisplayItem[] languages = collector.GetLanguages(LanguageCollector.LanguageNameDisplay.Native, out temp);
            string threadCulture = Thread.CurrentThread.CurrentCulture.Name;
            int setting = -1;
            // When the stored culture is not empty, it is used instead of the thread culture to
            // choose the preselected entry.
            string settingCulture = Setting.GetValue<string>("Culture", "CurrentCulture", "");
            ImageSource countryFlag = null;
            if (languages.Length > 0)
			{
                // Remove Non-specific Culture Name:
                // https://stackoverflow.com/a/632694
                int idx = -1;
                for (int i = 0; i <= languages.Length - 1; i++)
                {
                    // Test the Culture Name: (for Non-specific Culture Name This should be false)
                    // https://stackoverflow.com/a/40271051
                    if (Regex.IsMatch(languages[i].CultureInfo.Name, @"^\w\w-\p{Lu}\p{Lu}$"))
                    {
                        // idx counts only accepted cultures, so it equals the position of the
                        // entry about to be added. For en, en-US, de-DE with a stored de-DE, en-US
                        // gets 0 and de-DE gets 1, so setting ends as 1.
                        idx++;
                        countryFlag = loadBitmap(collector.GetNationalFlag(languages[i].CultureInfo));
                        if (countryFlag == null)
                        {
                            // When no flag is available, a plain white 16x16 bitmap is used
                            // instead, so every Country gets an image.
                            Bitmap bmp = new Bitmap(16, 16);
                            Graphics g = Graphics.FromImage(bmp);
                            g.Clear(System.Drawing.Color.White);
                            countryFlag = loadBitmap(bmp);
                        }
                        countries.Add(new Country(languages[i].CultureInfo, languages[i].DisplayName, countryFlag));
                        if (settingCulture.Length > 0)
                        {
                            if (languages[i].CultureInfo.Name == settingCulture) setting = idx;
                        }
                        else
                        {
                            if (languages[i].CultureInfo.Name == threadCulture) setting = idx;
                        }
                    }
                }
			}
			else
			{
                // With no languages returned, the current thread culture becomes the single entry
                // and is preselected.
                countryFlag = loadBitmap(collector.GetNationalFlag(Thread.CurrentThread.CurrentCulture));
                if (countryFlag == null)
                {
                    Bitmap bmp = new Bitmap(16, 16);
                    Graphics g = Graphics.FromImage(bmp);
                    g.Clear(System.Drawing.Color.White);
                    countryFlag = loadBitmap(bmp);
                }
                countries.Add(new Country(Thread.CurrentThread.CurrentCulture, Thread.CurrentThread.CurrentCulture.NativeName, countryFlag));
                setting = 0;
            }
            // If no entry matched the stored or thread culture, the first entry is chosen when the
            // list has any. An empty list leaves the index at -1.
            if (setting > -1)
                SelectedCountryIndex = setting;
            else
            {
                if (countries.Count > 0)
                    SelectedCountryIndex = 0;
            }
        }
        #endregion

        #region Private helpers
        /// <summary>
        /// Converts a GDI+ bitmap into a WPF BitmapSource through its HBITMAP. A null input returns
        /// null, which the callers use to detect a missing flag.
        /// </summary>
        private static BitmapSource loadBitmap(Bitmap source)
        {
            if (source != null)
                return Imaging.CreateBitmapSourceFromHBitmap(
                  source.GetHbitmap(),
                  IntPtr.Zero,
                  Int32Rect.Empty,
                  BitmapSizeOptions.FromEmptyOptions());
            else return null;
        }
        #endregion

        /// <summary>
        /// Returns false when the index is invalid or the selected entry has no CultureInfo.
        /// Otherwise it stores the culture name for the next start and returns true.
        /// </summary>
        public bool Start()
        {
            if (isValidIndex(SelectedCountryIndex, countries.Count) == true)
            {
                var cultureInfo = countries[selectedCountryIndex].CultureInfo;
                if (cultureInfo != null)
                {
                    Setting.SetValue<string>("Culture", "CurrentCulture", cultureInfo.Name);
                    return true;
                }
            }
            return false;
        }
    }
}
