namespace OBDETIA.ViewModel
{
    /// <summary>
    /// The page numbering of the anchor selection's printout (start number, prefix, suffix), as the
    /// ribbon sets it.
    /// </summary>
    public partial class AnchorSelectionViewModel
    {
        private int m_pageStartNr = 1;
        private string m_pageNrPrefix = "";
        private string m_pageNrSuffix = "";

        public int PageStartNr
        {
            get { return m_pageStartNr; }
            set { m_pageStartNr = value; firePropertyChangedEvent("PageStartNr"); }
        }

        public string PageNrPrefix
        {
            get { return m_pageNrPrefix; }
            set { m_pageNrPrefix = value; firePropertyChangedEvent("PageNrPrefix"); }
        }

        public string PageNrSuffix
        {
            get { return m_pageNrSuffix; }
            set { m_pageNrSuffix = value; firePropertyChangedEvent("PageNrSuffix"); }
        }
    }
}
