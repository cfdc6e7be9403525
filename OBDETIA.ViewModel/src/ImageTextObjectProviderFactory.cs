using OBDETIA.Contracts;

namespace OBDETIA.ViewModel
{
    /// <summary>
    /// Display texts of model objects for the status bar and the reports.
    /// </summary>
    public static class ImageTextObjectProviderFactory
    {
        /// <summary>
        /// The user-friendly name of a design code, or its identifier when it has no name; empty
        /// when the design code is unknown.
        /// </summary>
        public static string getDesignCodeString(IDesignCode designCode)
        {
            if (designCode == null)
                return string.Empty;
            return string.IsNullOrEmpty(designCode.Name) ? designCode.ID.ToString() : designCode.Name;
        }
    }
}
