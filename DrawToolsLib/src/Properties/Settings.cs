using System.Configuration;

namespace DrawToolsLib.Properties
{
    /// <summary>
    /// Library settings. DefaultFontFamily is the font of every dimension, label and exported
    /// text; an application config section "DrawToolsLib.Properties.Settings" may override it.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("Arial")]
        public string DefaultFontFamily
        {
            get { return (string)this["DefaultFontFamily"]; }
        }
    }
}
