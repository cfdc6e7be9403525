/*
 * Code-behind for the opening list: it hands its list view to the view model and copies the weight
 * and wind-load column headers from the view model whenever "HeaderLabel" changes.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using OBDETIA.ViewModel;

namespace OBDETIA.Windows.Controls
{
    /// <summary>
    /// Interaction logic for OpeningListControl.xaml
    /// </summary>
    public partial class OpeningListControl : InputControlBase<OpeningInputViewModel>
    {
        public OpeningListControl()
        {
            InitializeComponent();
            // Registration is skipped when there is no view model yet.
            if (this.ViewModel != null)
                this.ViewModel.addGridview2ViewModel(this.m_listView);

        }
        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Column headers are refreshed only in response to "HeaderLabel", not when the
                // individual label properties change.
                case "HeaderLabel":
                    this.ColWeight.Header=this.ViewModel.Weight_label;
                    this.ColWind.Header = this.ViewModel.WindLoad_label;
                    break;
                default: break;
            }
        }
    }
}
