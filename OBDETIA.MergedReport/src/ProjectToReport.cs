using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls;
using OBDETIA.Contracts;
using System.Windows.Automation;

namespace OBDETIA.MergedReport
{
    /// <summary>
    /// This is the root node of the tree. Its checked state is derived from its positions, and it
    /// reports only On or Off, never Indeterminate.
    /// </summary>
    public class ProjectToReport : ViewModelBase
    {
        /// <summary>
        /// the name of the project
        /// </summary>
        public string ProjectName { get; set; }

        /// <summary>
        /// collection of all positions which belongs to this project
        /// </summary>
        public IEnumerable<ReportPos> PostionsToUse { get; set; }

        private bool _isChecked = true;

        /// <summary>
        /// current state of the project node, checked or unchecked.
        /// </summary>
        public ToggleState CheckState {
            get
            {
                return _isChecked ? ToggleState.On : ToggleState.Off;
            }
            set
            {
                // Only a real change cascades and notifies, so setting the same state again does
                // nothing.
                if ((_isChecked ? ToggleState.On : ToggleState.Off) != value)
                {
                    // The flag blocks nested sets while positions are updated. DetermineCheckState
                    // also returns early while it is set.
                    if (reentrancyCheck)
                        return;
                    reentrancyCheck = true;
                    _isChecked = value == ToggleState.On ? true : false;
                    UpdateCheckState();
                    OnPropertyChanged("CheckState");
                    reentrancyCheck = false;                        
                }
            }
        }

        /// <summary>
        /// update checkstate of all pos in the list accordingly to the changed checkstate of the project node
        /// </summary>
        private void UpdateCheckState()
        {
            foreach (ReportPos rp in PostionsToUse )
            {
                // Positions with invalid input are forced off, so switching the project on never
                // checks them.
                if (rp.ValidInput )
                {
                    rp.CheckState = this.CheckState;
                }
                else 
                    rp.CheckState  = ToggleState.Off;
            }
        }

        private bool reentrancyCheck = false;
        /// <summary>
        /// the checkstate of pos has been changed so the checkstate of the project node has to determine again
        /// </summary>
        public void DetermineCheckState()
        {
            if (reentrancyCheck)
                return;
            // The project stays on while at least one position is on. For example, 3 positions
            // with 1 checked gives On. The field is set directly so the positions are not cascaded
            // again.
            if (PostionsToUse.Count(x => x.CheckState == ToggleState.On) == 0)
                _isChecked = false;
            else
                _isChecked = true;
            OnPropertyChanged("CheckState");
        }

    }
}
