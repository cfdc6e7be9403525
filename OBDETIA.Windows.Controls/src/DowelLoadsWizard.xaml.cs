/*
 * Modal dialog bound to a new DowelLoadsViewModel; Apply closes it returning true, Cancel
 * returning false. The caller reads the result from ShowDialog.
 */
using System;
using System.Windows;

namespace OBDETIA.Windows.Controls;

/// <summary>
/// Interaction logic for DowelLoadsWizard.xaml
/// </summary>
public partial class DowelLoadsWizard : Window
{
    public DowelLoadsWizard()
    {
        InitializeComponent();
        this.DataContext = new OBDETIA.ViewModel.DowelLoadsViewModel();
    }

    private void OnClosed(object sender, EventArgs e)
    {

    }

    private void ToolApply_Click(object sender, RoutedEventArgs e)
    {
        this.DialogResult = true;
        this.Close();
    }

    private void ToolCancel_Click(object sender, RoutedEventArgs e)
    {
        this.DialogResult = false;
        this.Close();
    }
}
