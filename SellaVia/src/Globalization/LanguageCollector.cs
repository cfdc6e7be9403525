using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;

namespace SellaVia.Globalization
{
    /// <summary>
    /// Finds the languages the program is translated into and draws national flags.
    /// </summary>
    public class LanguageCollector
    {
        /// <summary>
        /// How a language is named; Native and NativeName both give the name in the language itself.
        /// </summary>
        public enum LanguageNameDisplay
        {
            Native,
            NativeName = Native,
        }

        // Flags made of three stripes: region, vertical stripes?, colours (RGB).
        private static readonly Dictionary<string, Tuple<bool, int[]>> s_flags = new Dictionary<string, Tuple<bool, int[]>>
        {
            { "DE", Tuple.Create(false, new[] { 0x000000, 0xDD0000, 0xFFCE00 }) },
            { "AT", Tuple.Create(false, new[] { 0xED2939, 0xFFFFFF, 0xED2939 }) },
            { "NL", Tuple.Create(false, new[] { 0xAE1C28, 0xFFFFFF, 0x21468B }) },
            { "LU", Tuple.Create(false, new[] { 0xED2939, 0xFFFFFF, 0x00A1DE }) },
            { "FR", Tuple.Create(true, new[] { 0x002395, 0xFFFFFF, 0xED2939 }) },
            { "BE", Tuple.Create(true, new[] { 0x000000, 0xFAE042, 0xED2939 }) },
            { "IT", Tuple.Create(true, new[] { 0x009246, 0xFFFFFF, 0xCE2B37 }) },
        };

        /// <summary>
        /// The languages of the program: the language of its own resources (NeutralResourcesLanguage of the
        /// entry assembly) and every culture with a satellite resource folder beside it. supportedCount is the
        /// number of translations found (the satellite cultures).
        /// </summary>
        public CultureInfoDisplayItem[] GetLanguages(LanguageNameDisplay display, out int supportedCount)
        {
            Assembly entry = Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly();
            string folder = Path.GetDirectoryName(entry.Location);
            List<CultureInfo> cultures = new List<CultureInfo>();
            foreach (string directory in Directory.GetDirectories(folder))
            {
                CultureInfo culture = Culture(Path.GetFileName(directory));
                if (culture != null && Directory.GetFiles(directory, "*.resources.dll").Length > 0)
                    cultures.Add(culture);
            }
            supportedCount = cultures.Count;
            NeutralResourcesLanguageAttribute neutral = (NeutralResourcesLanguageAttribute)Attribute.GetCustomAttribute(entry, typeof(NeutralResourcesLanguageAttribute));
            CultureInfo own = neutral == null ? null : Culture(neutral.CultureName);
            if (own != null && !cultures.Contains(own))
                cultures.Insert(0, own);
            return cultures.Select(culture => new CultureInfoDisplayItem(culture, culture.NativeName)).ToArray();
        }

        /// <summary>
        /// A 16×11 flag of the culture's country, or null when it is not known.
        /// </summary>
        public Bitmap GetNationalFlag(CultureInfo culture)
        {
            Tuple<bool, int[]> flag;
            if (culture == null || culture.IsNeutralCulture || culture.Name.Length == 0 || !s_flags.TryGetValue(new RegionInfo(culture.Name).TwoLetterISORegionName, out flag))
                return null;
            Bitmap bitmap = new Bitmap(16, 11);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                for (int i = 0; i < 3; i++)
                {
                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(255, Color.FromArgb(flag.Item2[i]))))
                    {
                        if (flag.Item1)
                            graphics.FillRectangle(brush, 16 * i / 3, 0, 16 * (i + 1) / 3 - 16 * i / 3, 11);
                        else
                            graphics.FillRectangle(brush, 0, 11 * i / 3, 16, 11 * (i + 1) / 3 - 11 * i / 3);
                    }
                }
            }
            return bitmap;
        }

        private static CultureInfo Culture(string name)
        {
            try
            {
                return string.IsNullOrEmpty(name) ? null : CultureInfo.GetCultureInfo(name);
            }
            catch (ArgumentException)
            {
                return null;
            }
        }
    }

    /// <summary>
    /// A culture with the name to show for it.
    /// </summary>
    public class CultureInfoDisplayItem
    {
        public CultureInfoDisplayItem(CultureInfo cultureInfo, string displayName)
        {
            CultureInfo = cultureInfo;
            DisplayName = displayName;
        }

        public CultureInfo CultureInfo { get; private set; }

        public string DisplayName { get; private set; }

        public override string ToString()
        {
            return DisplayName;
        }
    }
}
