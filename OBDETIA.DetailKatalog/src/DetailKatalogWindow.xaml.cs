/*
 * A dialog where the user ticks report positions in a tree and picks an export format. The
 * constructor wraps the view model's positions in a single ProjectToReport root, binds it to
 * PosTreeView and expands it. The sort checkbox rebuilds that root's position list, either sorted
 * by name or in view-model order. The export buttons record a format in settings and close with
 * DialogResult true. Ticking a leaf recomputes the root's state, while setting the root's
 * CheckState pushes it down to the positions.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Automation;
using System.Linq;
using System.Collections.ObjectModel;

namespace OBDETIA.DetailKatalog
{
    /// <summary>
    /// Interaction logic for DetailKatalog.xaml
    /// </summary>
    public partial class DetailKatalogWindow : Window
    {
        List<ProjectToReport> projects = new List<ProjectToReport>();
        DetailKatalogViewModel mrViewModel = new DetailKatalogViewModel();

        public DetailKatalogWindow()
        {
            this.InitializeComponent();

            this.DataContext = mrViewModel;
            this.Width = mrViewModel.PlusWidth;

            projects.Add(new ProjectToReport());
            projects[0].ProjectName = mrViewModel.ProjectLabel;

            // Called before the root takes PostionsToUse from the view model.
            mrViewModel.GetPosToUse();
            projects[0].PostionsToUse = mrViewModel.PostionsToUse;
            this.PosTreeView.ItemsSource = projects;

            PosTreeView.ExpandAll();
        }

        #region --------------------------------------- REPORT RELATED METHODS ---------------------------------------

        private void PDFReport_Click(object sender, RoutedEventArgs e)
        {
            // The format is only stored in settings here; DialogResult true tells whoever opened
            // the dialog to go ahead.
            SellaVia.Setting.SetValue("Report", "ExportFormat", "Pdf");
            DialogResult = true;
            Close();
        }

        private void XPSReport_Click(object sender, RoutedEventArgs e)
        {
            SellaVia.Setting.SetValue("Report", "ExportFormat", "XPS");
            DialogResult = true;
            Close();
        }

        private void PrintButton_Click(object sender, RoutedEventArgs e)
        {
            SellaVia.Setting.SetValue("Report", "ExportFormat", "Preview");
            DialogResult = true;
            Close();
        }
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // DialogResult stays unset, so ShowDialog returns false and no format is written.
            Close();
        }
        #endregion -------------------------------------- END REPORT RELATED METHODS ------------------------------------

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The cast relies on ItemsSource always being a List<ProjectToReport>, which the
            // constructor and both sort handlers keep true.
            PosTreeView.SelectedItem = (PosTreeView.ItemsSource as List<ProjectToReport>)[0];
        }

        private void CheckSort_Checked(object sender, RoutedEventArgs e)
        {
            // Sorting a copy leaves the view model's order intact, so unchecking can restore it.
            List<ReportPos> listResult = new List<ReportPos>(mrViewModel.PostionsToUse);
            listResult.Sort((a, b) => new StringNum(a.Name).CompareTo(new StringNum(b.Name)));
            projects[0].PostionsToUse = listResult;
            // A new list instance is assigned because setting ItemsSource to the same reference
            // would not make the tree rebuild its items.
            PosTreeView.ItemsSource = new List<ProjectToReport>(projects);
            PosTreeView.ExpandAll();
        }
        private void CheckSort_Unchecked(object sender, RoutedEventArgs e)
        {
            ObservableCollection<ReportPos> tempList = new ObservableCollection<ReportPos>(mrViewModel.PostionsToUse);
            projects[0].PostionsToUse = tempList;
            PosTreeView.ItemsSource = new List<ProjectToReport>(projects);
            PosTreeView.ExpandAll();
        }

        private void PosTreeView_Unchecked(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            var item = e.OriginalSource as Telerik.Windows.Controls.RadTreeViewItem;
            // Only leaves (positions) trigger a recount; the root's own toggle goes through the
            // CheckState setter instead.
            if (item != null && !item.HasItems) projects[0].DetermineCheckState();
        }

        private void PosTreeView_Checked(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            var item = e.OriginalSource as Telerik.Windows.Controls.RadTreeViewItem;
            if (item != null && !item.HasItems) projects[0].DetermineCheckState();
        }
    }

    public class ProjectToReport : Telerik.Windows.Controls.ViewModelBase
    {
        private bool _isChecked = true;
        private bool reentrancyCheck = false;
        public string ProjectName { get; set; }
        public IEnumerable<ReportPos> PostionsToUse { get; set; }
        /// <summary>
        /// Two-state only. While a change is being pushed down, reentrancyCheck is set, so nested
        /// sets here and DetermineCheckState calls from the children's events are ignored.
        /// </summary>
        public ToggleState CheckState
        {
            get
            {
                return _isChecked ? ToggleState.On : ToggleState.Off;
            }
            set
            {
                ToggleState cs = _isChecked ? ToggleState.On : ToggleState.Off;
                if (cs != value)
                {
                    if (reentrancyCheck)
                        return;

                    reentrancyCheck = true;
                    _isChecked = (value == ToggleState.On) ? true : false;

                    this.UpdateCheckState();
                    this.OnPropertyChanged("CheckState");
                    reentrancyCheck = false;
                }
            }
        }


        private void UpdateCheckState()
        {
            foreach (var item in PostionsToUse)
            {
                // Positions with invalid input are forced off, whatever the root's state.
                if (item.ValidInput)
                {
                    item.CheckState = this.CheckState;
                }
                else item.CheckState = ToggleState.Off;
            }
        }
        public void DetermineCheckState()
        {
            if (reentrancyCheck)
                return;

            // The root is On if at least one position is On. For example, three positions with one
            // ticked gives On, and an empty list gives Off.
            if (PostionsToUse.Count(pos => pos.CheckState == ToggleState.On) == 0)
                _isChecked = false;
            else _isChecked = true;

            this.OnPropertyChanged("CheckState");
        }
    }
}
