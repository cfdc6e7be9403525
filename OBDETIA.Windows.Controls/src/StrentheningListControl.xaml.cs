/*
 * Code-behind for the strengthening list: it hands its list view to the view model and, on
 * "HeaderLabel", refreshes the weight and base-side column headers and the base-side choices. The
 * style selector marks rows whose weight parses as negative.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using OBDETIA.ViewModel;

namespace OBDETIA.Windows.Controls
{
    /// <summary>
    /// Interaction logic for StrentheningListControl.xaml
    /// </summary>
    public partial class StrentheningListControl : InputControlBase<StrentheningInputViewModel>
    {

        public StrentheningListControl()
        {
            InitializeComponent();
            // Registration is skipped when no view model exists yet.
            if (this.ViewModel != null)
                this.ViewModel.addGridview2ViewModel(this.StrentheninglistView);

        }

        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "HeaderLabel":
                    this.ColWeight.Header = this.ViewModel.Weight_label;
                    // The base-side column's choices are replaced together with its header, so
                    // both follow the current view model values.
                    this.ColRefSide.ItemsSource = this.ViewModel.AvailableBaseSides;
                    this.ColRefSide.Header = this.ViewModel.BaseSide_label;
                    break;
                default: break;
            }
        }
    }


    /// <summary>
    /// Picks ActiveStyle only for StrentheningViewModel items whose Weight parses, in the current
    /// culture, to a negative number. For example, "-3" gets ActiveStyle, while "0", an empty value
    /// or "abc" gets DefaultStyle.
    /// </summary>
    public class MyCellStyleSelector : StyleSelector
    {
        public Style ActiveStyle { get; set; }
        public Style DefaultStyle { get; set; }
        public override Style SelectStyle(object item, DependencyObject container)
        {
            var viewmodel = item as StrentheningViewModel;
            double d = 0;
            if (viewmodel != null && double.TryParse(viewmodel.Weight, out d))
            {
                if (d < 0)
                    return this.ActiveStyle;
                else return DefaultStyle;
            }
            else return DefaultStyle;
        }
    }

}
