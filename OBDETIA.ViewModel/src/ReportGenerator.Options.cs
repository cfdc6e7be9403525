using System.Windows.Xps.Packaging;
using System.Xml.Linq;
using OBDETIA.Contracts;
using OBDETIA.Services;
using OBDETIA.ViewModel.Resources;

namespace OBDETIA.ViewModel
{
    /// <summary>
    /// The report generator's state: the position reported, the options chosen on the ribbon, the
    /// page numbering and the XPS file written last.
    /// </summary>
    public partial class ReportGenerator : ResultViewModelBase
    {
        private IPosition pos2report = null;
        private XpsDocument xpsReport = null;
        private string reportFileName = "";
        private XElement DTKdata = null;

        private bool detailreport = true;
        private bool bMatList = true;
        private bool bElementPlan = true;
        private bool showwatermaker = true;

        private int pagestartnr = 1;
        private int pagecount = 0;
        private string pagenrprefix = "";
        private string pagenrsuffix = "";

        public override string HeaderText
        {
            get { return string.Format(GeneralResource.ResultTitle, pos2report != null ? pos2report.Name : ""); }
        }

        /// <summary>
        /// Sets the ribbon's report options: proof details, bill of materials, element plan
        /// (overview), page numbering (start number, prefix, suffix) and the watermark on reports of
        /// positions whose proofs did not all succeed.
        /// </summary>
        public void InitOptions(bool showProofDetail, bool showMatList, bool showOverview, int pageStartNr,
                                string pageNrPrefix, string pageNrSuffix, bool showWatermark)
        {
            detailreport = showProofDetail;
            bMatList = showMatList;
            bElementPlan = showOverview;
            PageStartNr = pageStartNr;
            PageNrPrefix = pageNrPrefix;
            PageNrSuffix = pageNrSuffix;
            Showwatermaker = showWatermark;
        }

        public IPosition Pos2Report
        {
            get { return pos2report; }
            set { pos2report = value; }
        }

        public XpsDocument XpsReport
        {
            get { return xpsReport; }
            set { xpsReport = value; }
        }

        public string ReportFileName
        {
            get { return reportFileName; }
            set { reportFileName = value; }
        }

        public int PageStartNr
        {
            get { return pagestartnr; }
            set { pagestartnr = value; }
        }

        /// <summary>
        /// Pages of the report written last.
        /// </summary>
        public int PageCount
        {
            get { return pagecount; }
            set { pagecount = value; }
        }

        public string PageNrPrefix
        {
            get { return pagenrprefix; }
            set { pagenrprefix = value; }
        }

        public string PageNrSuffix
        {
            get { return pagenrsuffix; }
            set { pagenrsuffix = value; }
        }

        public bool Showwatermaker
        {
            get { return showwatermaker; }
            set { showwatermaker = value; }
        }

        public bool IsPlusVersionEnabled
        {
            get
            {
                IPlusService service = ApplicationServices.getService<IPlusService>();
                return service != null && service.Enabled;
            }
        }
    }
}
