using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using OBDETIA.Contracts;
using OBDETIA.Services;
using OBDETIA.ViewModel;
using SellaVia.Common;
using IService = SellaVia.Common.IService;

namespace OBDETIA.MergedReport
{
    public class MergedReportServiceFactory : IServiceFactory
    {
        public IService CreateService()
        {
            return new MergedReportService();
        }
    }

    /// <summary>
    /// The merged report: the report of every chosen position, one after the other with running
    /// page numbers, in one document.
    /// </summary>
    class MergedReportService : IMergedReportService
    {
        private volatile bool m_cancelled = false;

        public string Name => this.GetType().FullName;

        public event EventHandler ProgressStart;
        public event EventHandler ProgressEnd;
        /// <summary>
        /// Raised from the background run before each position, with its number and the share of
        /// positions done.
        /// </summary>
        public event EventHandler<MergedReportProgressEventArgs> ProgressChanged;

        public void Dispose()
        {
        }

        public void OnApplicationServiceLoadFinished(IApplicationService sender)
        {
        }

        /// <summary>
        /// With preview the merged-report window comes first: the positions, the start page
        /// number, the parts of each report and the output (PDF, XPS or preview) are chosen there.
        /// Without it every position that is ready is reported in the output last chosen, with
        /// the window's defaults.
        /// </summary>
        public void Show(bool withPreview)
        {
            IEnumerable<ReportPos> positions;
            bool proofDetail = false, matList = false, elementPlan = false;
            int startNr = 1;
            if (withPreview)
            {
                MergedReportWindow window = new MergedReportWindow();
                window.Owner = Application.Current.MainWindow;
                if (window.ShowDialog() != true) return;
                positions = ((List<ProjectToReport>)window.PosTreeView.ItemsSource)[0].PostionsToUse;
                proofDetail = window.proofdetail.IsChecked == true;
                matList = window.matlist.IsChecked == true;
                elementPlan = window.elementplan.IsChecked == true;
                startNr = (int)(window.starNrSpinner.Value ?? 1);
            }
            else
            {
                MergedReportViewModel viewModel = new MergedReportViewModel();
                viewModel.GetPosToUse();
                positions = viewModel.PostionsToUse;
            }
            List<IPosition> toReport = positions.Where(p => p.CheckState == ToggleState.On).Select(p => p.Position).ToList();
            if (toReport.Count == 0) return;

            ReportGenerator rg = new ReportGenerator();
            rg.InitOptions(proofDetail, matList, elementPlan, startNr, "", "", true);
            // Created here, on the UI thread, where they draw the canvases.
            List<GraphicImagen> images = toReport.Select(p => new GraphicImagen(p) { ShowElementPlan = elementPlan }).ToList();
            ICalculationService cs = ApplicationServices.getService<ICalculationService>();

            MergedReportProgress progress = new MergedReportProgress();
            progress.Owner = Application.Current.MainWindow;
            EventHandler<MergedReportProgressEventArgs> update = (s, e) =>
                progress.Dispatcher.BeginInvoke(new Action(() => progress.updateValue(e.ProgressValue, e.PosNr)));
            ProgressChanged += update;
            // Closing the progress window stops the run after the position in work.
            progress.Closed += (s, e) => CancelProgress();
            m_cancelled = false;
            ProgressStart?.Invoke(this, EventArgs.Empty);
            progress.Show();

            ReportParts parts = new ReportParts();
            parts.Run(rg, () =>
            {
                for (int i = 0; i < toReport.Count && !m_cancelled; i++)
                {
                    ProgressChanged?.Invoke(this, new MergedReportProgressEventArgs { ProgressValue = i * 100 / toReport.Count, PosNr = toReport[i].Name });
                    rg.Pos2Report = toReport[i];
                    images[i].LabelList = rg.GetElementPlanLabelList();
                    images[i].CreateGraphicImageInBackground();
                    parts.Add(rg, rg.CreateXpsReportBackground(cs));
                }
            }, () => m_cancelled, () =>
            {
                ProgressChanged -= update;
                progress.Close();
                ProgressEnd?.Invoke(this, EventArgs.Empty);
            });
        }

        public void CancelProgress()
        {
            m_cancelled = true;
        }
    }
}
