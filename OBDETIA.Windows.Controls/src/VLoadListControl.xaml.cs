/*
 * Code-behind for the vertical load list; after the XAML loads, it hands its list view to the view
 * model, if one exists.
 */
using System.Windows;
using System.Windows.Controls;
using OBDETIA.ViewModel;

namespace OBDETIA.Windows.Controls
{
    /// <summary>
    /// Interaction logic for VLoadListControl.xaml
    /// </summary>
    public partial class VLoadListControl : InputControlBase<VLoadListControlViewModel>
    {
        public VLoadListControl()
        {
            InitializeComponent();
            if (this.ViewModel != null)
                this.ViewModel.addGridview2ViewModel(this.m_listView);
        }

    }
}
