using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using OBDETIA.Contracts;
using OBDETIA.MergedReport;
using OBDETIA.Services;
using OBDETIA.ViewModel;
using SellaVia.Common;
using IService = SellaVia.Common.IService;

namespace OBDETIA.DetailKatalog
{
    public class DetailKatalogServiceFactory : IServiceFactory
    {
        public IService CreateService()
        {
            return new DetailKatalogService();
        }
    }

    /// <summary>
    /// The detail catalogue of the chosen positions: a table of the details (one per distinct
    /// anchor or spacer bolt, with the positions using it), a sheet per detail, and on request the
    /// element plans and the assembly instructions, in one document.
    /// </summary>
    class DetailKatalogService : IDetailKatalogService
    {
        private volatile bool m_cancelled = false;

        public string Name => this.GetType().FullName;

        public event EventHandler ProgressStart;
        public event EventHandler ProgressEnd;

        public void Dispose()
        {
        }

        public void OnApplicationServiceLoadFinished(IApplicationService sender)
        {
        }

        /// <summary>
        /// Shows the detail-catalogue window; the positions, the start page number, the element
        /// plans, the assembly instructions and the output (PDF or preview) are chosen there.
        /// </summary>
        public void ShowStartDialog()
        {
            DetailKatalogWindow window = new DetailKatalogWindow();
            window.Owner = Application.Current.MainWindow;
            if (window.ShowDialog() != true) return;
            List<IPosition> toReport = ((List<ProjectToReport>)window.PosTreeView.ItemsSource)[0].PostionsToUse
                .Where(p => p.CheckState == ToggleState.On).Select(p => p.Position).ToList();
            if (toReport.Count == 0) return;
            bool elementPlan = window.elementplan.IsChecked == true;
            bool assembly = window.assembly.IsChecked == true;

            ReportGenerator rg = new ReportGenerator();
            // The material-list option stays on: the assembly instructions are written only with it.
            rg.InitOptions(false, true, elementPlan, (int)(window.starNrSpinner.Value ?? 1), "", "", false);
            rg.InitDTKData();
            List<DetailKatalogData> rows = GetDetailKatalogData(toReport);
            Dictionary<string, string> catposDic = new Dictionary<string, string>();
            Dictionary<string, string> modkey2ProduktDic = new Dictionary<string, string>();
            Dictionary<string, DetailKatalogData> details = GetDetails(rows, catposDic, modkey2ProduktDic);
            string catalognr = ApplicationServices.getService<IDataElementService>().Root.Project.PrNr;
            // Created here, on the UI thread, where they draw the element plans.
            List<GraphicImagen> images = toReport.Select(p => new GraphicImagen(p)).ToList();

            m_cancelled = false;
            ProgressStart?.Invoke(this, EventArgs.Empty);
            ReportParts parts = new ReportParts();
            parts.Run(rg, () =>
            {
                rg.Pos2Report = toReport[0];
                parts.Add(rg, rg.CreateXpsDTKTableBakckground(catposDic, modkey2ProduktDic, catalognr));
                foreach (KeyValuePair<string, DetailKatalogData> detail in details)
                {
                    if (m_cancelled) return;
                    IPosition pos = toReport.First(p => p.Name == detail.Value.PosNo);
                    rg.Pos2Report = pos;
                    parts.Add(rg, rg.CreateXpsDTKBakckground(detail.Key, ImagePath(detail.Value), catalognr, pos, detail.Value.Name, detail.Value.ProduktName));
                }
                for (int i = 0; elementPlan && i < toReport.Count; i++)
                {
                    if (m_cancelled) return;
                    rg.Pos2Report = toReport[i];
                    images[i].LabelList = rg.GetElementPlanLabelList();
                    images[i].CreateGraphicImageInBackground();
                    parts.Add(rg, rg.CreateXpsDTKElementPlanBakckground());
                }
                if (assembly)
                    parts.Add(rg, rg.CreateXpsAssemblyInstructionBakckground(rows.Any(r => r.Categorie == "OBDETIA"),
                        rows.Any(r => r.Typ.StartsWith("HFV")), rows.Any(r => r.Typ.Contains("SL30"))));
            }, () => m_cancelled, () => ProgressEnd?.Invoke(this, EventArgs.Empty));
        }

        public void CancelProgress()
        {
            m_cancelled = true;
        }

        /// <summary>
        /// One row per anchor (left, right) and spacer bolt (top left, top right, bottom left,
        /// bottom right) of each position, leaving out parts of no catalogue type.
        /// </summary>
        internal static List<DetailKatalogData> GetDetailKatalogData(IEnumerable<IPosition> positions)
        {
            List<DetailKatalogData> rows = new List<DetailKatalogData>();
            foreach (IPosition pos in positions)
            {
                rows.Add(new DetailKatalogData(pos, pos.FPAnchorL));
                rows.Add(new DetailKatalogData(pos, pos.FPAnchorR));
                foreach (ISpacerBolt bolt in new[] { pos.SpacerBoltTL, pos.SpacerBoltTR, pos.SpacerBoltBL, pos.SpacerBoltBR })
                    rows.Add(new DetailKatalogData(pos, bolt));
            }
            return rows.Where(r => r.Typ != "").ToList();
        }

        /// <summary>
        /// One catalogue detail per detail key (the rows' Name), named "DT-&lt;type&gt;-&lt;n&gt;" with
        /// n counting the details of that type, e.g. DT-OBDETIA-3-1. catposDic gets the positions
        /// using it ("P1, P2", each once), modkey2ProduktDic its product. Returns the first row of
        /// each detail by its name.
        /// </summary>
        internal static Dictionary<string, DetailKatalogData> GetDetails(List<DetailKatalogData> rows,
            Dictionary<string, string> catposDic, Dictionary<string, string> modkey2ProduktDic)
        {
            Dictionary<string, DetailKatalogData> details = new Dictionary<string, DetailKatalogData>();
            foreach (IGrouping<string, DetailKatalogData> group in rows.GroupBy(r => r.Name))
            {
                DetailKatalogData first = group.First();
                string name = string.Format("DT-{0}-{1}", first.Typ, details.Values.Count(d => d.Typ == first.Typ) + 1);
                details.Add(name, first);
                catposDic.Add(name, string.Join(", ", group.Select(r => r.PosNo).Distinct()));
                modkey2ProduktDic.Add(name, first.ProduktName);
            }
            return details;
        }

        /// <summary>
        /// A detail's drawing, DT-Images/DT-&lt;type&gt;.jpg; the protection disc (SC) has none and
        /// shows DT-NA.jpg, which the sheet marks with its fixed product text.
        /// </summary>
        private static string ImagePath(DetailKatalogData detail)
        {
            return string.Format("/OBDETIA.DetailKatalog;component/DT-Images/{0}.jpg", detail.Typ == "SC" ? "DT-NA" : "DT-" + detail.Typ);
        }
    }
}
