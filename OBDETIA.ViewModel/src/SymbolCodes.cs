namespace OBDETIA.ViewModel
{
    /// <summary>
    /// Characters written into the report's FlowDocument XAML: Greek letters as they are, and the
    /// entities that escape the XML special characters.
    /// </summary>
    public static class SymbolCodes
    {
        public const string aplha = "\u03B1";
        public const string gamma = "\u03B3";

        public const string And = "&amp;";
        public const string LessThan = "&lt;";
        public const string GreaterThan = "&gt;";
        /// <summary>
        /// Replaces the double quote.
        /// </summary>
        public const string Backslash = "&quot;";
    }
}
