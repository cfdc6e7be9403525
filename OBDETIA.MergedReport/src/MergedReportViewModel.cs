using System.Collections.Generic;
using OBDETIA.Contracts;
using OBDETIA.Services;
using OBDETIA.ViewModel;
using OBDETIA.ViewModel.Resources;
using SellaVia.Data;
using SellaVia.Measurement;

namespace OBDETIA.MergedReport
{
    /// <summary>
    /// The view model of the merged-report window (the positions to report) and of its progress
    /// window (the position in work and the progress in percent).
    /// </summary>
    public class MergedReportViewModel : ViewModelBase
    {
        private List<ReportPos> m_PosToUse = new List<ReportPos>();
        private int m_progressValue = 0;
        private string m_progressPosNr = string.Empty;

        /// <summary>
        /// The window is wider with the Plus option, whose positions with errors stay in the list
        /// to be ticked.
        /// </summary>
        public double PlusWidth
        {
            get { return IsPlusVersionEnabled ? 520 : 420; }
        }

        /// <summary>
        /// The project node's text: "Project" and the project number.
        /// </summary>
        public string ProjectLabel
        {
            get
            {
                IDataElementService elementService = ApplicationServices.getService<IDataElementService>();
                return string.Format("{0} {1}", GeneralResource.Project, elementService.Root.Project.PrNr).TrimEnd();
            }
        }

        public List<ReportPos> PostionsToUse
        {
            get { return m_PosToUse; }
        }

        public int ProgressValue
        {
            get { return m_progressValue; }
            set
            {
                m_progressValue = value;
                OnPropertyChanged("ProgressValue");
            }
        }

        public string ProgressPosNr
        {
            get { return m_progressPosNr; }
            set
            {
                m_progressPosNr = value;
                OnPropertyChanged("ProgressPosNr");
            }
        }

        public bool IsPlusVersionEnabled
        {
            get
            {
                IPlusService service = ApplicationServices.getService<IPlusService>();
                return service != null && service.Enabled;
            }
        }

        /// <summary>
        /// Fills PostionsToUse with one entry per position of the project, in tree order (the
        /// components are flattened depth first, as for the bill of materials). A position is ticked
        /// when it is ready for the report; one with errors may be ticked only with the Plus option.
        /// </summary>
        public void GetPosToUse()
        {
            m_PosToUse.Clear();
            foreach (IPosition pos in ProjectPositions())
            {
                bool ready = IsReady(pos);
                m_PosToUse.Add(new ReportPos(pos, ready || IsPlusVersionEnabled, ready));
            }
        }

        /// <summary>
        /// Ready: no error message, both anchors chosen (Alpha not 0) and no spacer bolt left
        /// without thread and load group.
        /// </summary>
        private static bool IsReady(IPosition pos)
        {
            foreach (IValidationMessage message in pos.Results.MessageList)
                if (message.Type == EValidationMessageType.Error) return false;
            if (pos.FPAnchorL.Alpha == 0 || pos.FPAnchorR.Alpha == 0) return false;
            foreach (ISpacerBolt bolt in new[] { pos.SpacerBoltTL, pos.SpacerBoltTR, pos.SpacerBoltBL, pos.SpacerBoltBR })
                if (bolt.Thread == "" && bolt.LoadGroup[Pointload.kN] == 0) return false;
            return true;
        }
    }
}
