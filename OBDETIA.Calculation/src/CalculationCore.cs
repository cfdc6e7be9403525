using OBDETIA.Contracts;
using System.ComponentModel;

namespace OBDETIA.Calculation
{
    /// <summary>
    /// The run both calculation cores share on the background worker: the anchors' statics, then the
    /// spacer-bolt forces of the core, Do/Du, the bolt selection and the construction rules. Cancel ends it
    /// and clears the results.
    /// </summary>
    internal abstract class CalculationCore : CalculationBase
    {
        protected CalculationCore()
        {
            backgroundWorker.DoWork += DoWork;
            backgroundWorker.RunWorkerCompleted += RunWorkerCompleted;
        }

        /// <summary>
        /// Fills the spacer-bolt forces per load combination; false when they cannot be had.
        /// </summary>
        protected abstract bool CalculateSpacerBolts();

        public override void Start()
        {
            if (backgroundWorker.IsBusy)
                return;
            isBusy = true;
            isCanceled = false;
            isCleared = false;
            // Raised on the caller's (UI) thread before the worker starts, so listeners may touch the UI.
            fireStarted();
            backgroundWorker.RunWorkerAsync();
        }

        private void DoWork(object sender, DoWorkEventArgs e)
        {
            InitGammaParameter();
            CalculatePanelGravity();
            bool anchors = CalculateAnchorForces();
            if (backgroundWorker.CancellationPending) { e.Cancel = true; return; }
            if (anchors && CalculateSpacerBolts())
            {
                CalculateMinMaxDoDuandSuctionload();
                selectHorizontalAnchor(Position.SpacerBoltTL);
                selectHorizontalAnchor(Position.SpacerBoltTR);
                selectHorizontalAnchor(Position.SpacerBoltBL);
                selectHorizontalAnchor(Position.SpacerBoltBR);
            }
            CheckSelection();
            e.Cancel = backgroundWorker.CancellationPending;
        }

        private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            isBusy = false;
            if (e.Error != null)
                Position.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.UNEXPETED, string.Format("Unexpected Exception in Start: {0}", e.Error.Message));
            if (e.Cancelled)
                Clear();
            isCanceled = false;
            fireCalculated();
        }
    }
}
