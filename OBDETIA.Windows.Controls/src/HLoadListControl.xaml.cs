/*
 * After its parts are built, this control passes its list view to the view model; nothing is
 * passed when ViewModel is null.
 */
using System.Windows.Controls;
using OBDETIA.Services;
using OBDETIA.ViewModel;
namespace OBDETIA.Windows.Controls;
/// <summary>
/// Interaction logic for HLoadListControl.xaml
/// </summary>
public partial class HLoadListControl : InputControlBase<HLoadListControlViewModel>
{
    public HLoadListControl()
    {
        InitializeComponent();
        if (ViewModel != null)
            ViewModel.addGridview2ViewModel(m_listView);
    }

}
