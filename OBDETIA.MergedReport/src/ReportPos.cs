using System.Windows.Automation;
using OBDETIA.Contracts;

namespace OBDETIA
{
    /// <summary>
    /// One position in the position trees of the merged report and the detail catalogue: its name,
    /// its tick and whether it may be ticked at all. The services report the positions ticked On.
    /// </summary>
    public class ReportPos : Telerik.Windows.Controls.ViewModelBase
    {
        private ToggleState _checkState;

        /// <summary>
        /// A position starts ticked when it is ready for the report; ValidInput tells whether it may
        /// be ticked by hand.
        /// </summary>
        public ReportPos(IPosition position, bool validInput, bool isChecked)
        {
            Position = position;
            ValidInput = validInput;
            _checkState = isChecked && validInput ? ToggleState.On : ToggleState.Off;
        }

        public IPosition Position { get; private set; }

        /// <summary>
        /// Shown in the tree and sorted with StringNum, e.g. "Pos 12".
        /// </summary>
        public string Name
        {
            get { return "Pos " + Position.Name; }
        }

        public bool ValidInput { get; private set; }

        /// <summary>
        /// A position without valid input stays Off whatever is set; the tree is told so that its
        /// box clears again.
        /// </summary>
        public ToggleState CheckState
        {
            get { return _checkState; }
            set
            {
                ToggleState state = ValidInput ? value : ToggleState.Off;
                if (_checkState != state || state != value)
                {
                    _checkState = state;
                    OnPropertyChanged("CheckState");
                }
            }
        }
    }
}
