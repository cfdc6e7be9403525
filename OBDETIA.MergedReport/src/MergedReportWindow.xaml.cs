/*
 * Dialog that lists one project's positions in a checkable tree and lets the user choose how to
 * output the merged report. Each output button stores its format under the "Report" setting, sets
 * DialogResult to true and closes the window, while Cancel only closes it. The sort check box
 * replaces the tree's items with a copy of the positions sorted by name, and unchecking it
 * restores the view model's order. Checking or unchecking a position makes the project node work
 * out its own state again.
 */
using System;
using System.Windows;
using System.Windows.Automation;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using SellaVia;
using OBDETIA.ViewModel;
using System.Windows.Threading;
using System.Printing;
using Telerik.Windows;
using Telerik.Windows.Controls;
using OBDETIA.Contracts;
using System.Windows.Documents;
using OBDETIA.Services;

namespace OBDETIA.MergedReport
{
    public partial class MergedReportWindow :Window
    {
        /// <summary>
        /// Holds exactly one project, added in the constructor, so every handler below reaches it
        /// as projects[0].
        /// </summary>
        List<ProjectToReport> projects = new List<ProjectToReport>();
                   
        MergedReportViewModel mrViewModel = new MergedReportViewModel();

        /// <summary>
        /// constructor of merged report dialog
        /// </summary>
        public MergedReportWindow()
        {
            InitializeComponent();

            DataContext = mrViewModel;
            Width = mrViewModel.PlusWidth;

            projects.Add(new ProjectToReport()); 
             projects[0].ProjectName = mrViewModel.ProjectLabel;

            // GetPosToUse has to run first, because the next line reads the PostionsToUse list it
            // fills.
            mrViewModel.GetPosToUse();
            
           projects[0].PostionsToUse = mrViewModel.PostionsToUse;
           
            PosTreeView.ItemsSource = projects;
            PosTreeView.ExpandAll();
        }

        private void PDFReport_Click(object sender, RoutedEventArgs e)
        {
            Setting.SetValue("Report", "ExportFormat", "Pdf");
            // The caller reads the format from the setting only when DialogResult is true. Cancel
            // leaves it unset, so ShowDialog returns false.
            DialogResult = true;
            Close();
        }

        private void XPSReport_Click(object sender, RoutedEventArgs e)
        {
            Setting.SetValue("Report", "ExportFormat", "XPS");
            DialogResult = true;
            Close();
        }

        private void PrintButton_Click(object sender, RoutedEventArgs e)
        {
            Setting.SetValue("Report", "ExportFormat", "Preview");
            DialogResult = true;
            Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }


        /// <summary>
        /// if the window was loaded first set the project as selected
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The cast works because every assignment to ItemsSource in this class uses a
            // List<ProjectToReport>.
            PosTreeView.SelectedItem = (PosTreeView.ItemsSource as List<ProjectToReport>)[0];           
        }

        private void CheckSort_Checked(object sender, RoutedEventArgs e)
        {
            // Sorting a copy leaves the view model's list in its own order, which
            // CheckSort_Unchecked needs to restore.
            List<ReportPos> tempList = new List<ReportPos>(mrViewModel.PostionsToUse);
             tempList.Sort(delegate(ReportPos a, ReportPos b)
             {
                 StringNum s1 = new StringNum(a.Name);    
                 StringNum s2 =new StringNum (b.Name);
                 return s1.CompareTo(s2);
             });

            projects[0].PostionsToUse  = tempList;
            // A new list instance is needed, because assigning the same reference to ItemsSource
            // would not register as a change. The rebuilt nodes are then expanded again.
            PosTreeView.ItemsSource = new List<ProjectToReport>(projects);
        
          
            PosTreeView.ExpandAll();
        }

        private void CheckSort_Unchecked(object sender, RoutedEventArgs e)
        {
            ObservableCollection<ReportPos> tempPos = new ObservableCollection<ReportPos>(mrViewModel.PostionsToUse);
            projects[0].PostionsToUse = tempPos;
            PosTreeView.ItemsSource = new List<ProjectToReport>(projects);
           
            PosTreeView.ExpandAll();
        }


        private void PosTreeView_Unchecked(object sender, RadRoutedEventArgs e)
        {
            RadTreeViewItem item = e.OriginalSource as RadTreeViewItem;
            // Only leaf items, which are positions, trigger the update. The project node has
            // children and sets its own state through CheckState.
            if (item != null && !item.HasItems)
               projects[0].DetermineCheckState();
        }

        private void PosTreeView_Checked(object sender, RadRoutedEventArgs e)
        {
            RadTreeViewItem item = e.OriginalSource as RadTreeViewItem;
            if (item != null && !item.HasItems)
                projects[0].DetermineCheckState();
        }

       
    }
    
}
