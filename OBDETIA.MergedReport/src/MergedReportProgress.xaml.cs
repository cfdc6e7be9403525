/*
 * Shows merged-report progress in a window whose bindings read from a MergedReportViewModel;
 * callers push values through updateValue.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace OBDETIA.MergedReport
{
    /// <summary>
    /// Interaktionslogik für MergedReportProgress.xaml
    /// </summary>
    public partial class MergedReportProgress : Window
    {
        private MergedReportViewModel mrViewModel = null;

        public MergedReportProgress()
        {
            InitializeComponent();
            mrViewModel = new MergedReportViewModel();
            DataContext = mrViewModel;
        }

        /// <summary>
        /// update progress value and position number
        /// </summary>
        /// <param name="val">the progress value</param>
        /// <param name="pos">the position number</param>
        public void updateValue(int val,string pos)
        {
            // The view model is the DataContext set in the constructor, so the bound controls pick
            // up both values, for example pos "12" showing as "Pos 12".
            mrViewModel.ProgressValue = val;
            mrViewModel.ProgressPosNr = "Pos " + pos;
        }

        private void RadProgressBar1_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The value is divided by the bar's range and scaled to a whole percentage, for
            // example Value 50 with Minimum 0 and Maximum 200 gives 25 %.
            int prog =Convert.ToInt32( (ReportProgress.Value / (ReportProgress.Maximum - ReportProgress.Minimum)) * 100);
            PercentageLabel.Text =prog.ToString() +" %";
        }
    }
}
