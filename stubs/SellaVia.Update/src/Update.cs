// Update-check stand-in for SellaVia.Update.WpfDialog: there is no network access and no update
// server; every search completes reporting that no newer version exists.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace SellaVia.Update.WpfDialog
{
    /// <summary>
    /// Searches for a newer version in the background and reports completion on the starting thread.
    /// </summary>
    public class BackgroundUpdateCheck
    {
        /// <summary>Raised on the thread that called Start once the search has completed.</summary>
        public event EventHandler UpdateSearchCompleted;

        /// <summary>
        /// Starts the search for the product. Nothing is asked over the network: the search completes
        /// with no newer version, reported through the dispatcher after Start returns.
        /// </summary>
        public void Start(string product)
        {
            Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
            {
                if (UpdateSearchCompleted != null)
                    UpdateSearchCompleted(this, EventArgs.Empty);
            }));
        }
    }

    /// <summary>
    /// Shows the installed version and the result of the update search: no newer version.
    /// </summary>
    public class UpdateWindow : Window
    {
        public UpdateWindow()
        {
            Title = "Update";
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ResizeMode = ResizeMode.NoResize;
        }

        public bool? ShowDialog(Version currentVersion)
        {
            StackPanel panel = new StackPanel { Margin = new Thickness(12) };
            panel.Children.Add(new TextBlock { Text = "Installed version: " + currentVersion });
            panel.Children.Add(new TextBlock { Text = "No newer version is available.", Margin = new Thickness(0, 4, 0, 8) });
            Button close = new Button { Content = "OK", IsDefault = true, IsCancel = true, MinWidth = 75, HorizontalAlignment = HorizontalAlignment.Right };
            panel.Children.Add(close);
            Content = panel;
            return ShowDialog();
        }
    }
}
