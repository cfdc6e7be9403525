/*
 * Loads the default settings, shows the splash screen as a modal dialog, and runs the application
 * with the main window only if the splash screen reports that it was not aborted. Settings are
 * saved once the application loop ends or the splash screen is aborted.
 */
using OBDETIA.Services;
using SellaVia;
using SellaVia.Kernel;
using System.Windows;

namespace OBDETIA.Windows
{
    internal class Program : Application, IMain
    {
        public void Main(string[] args)
        {
            Setting.Load(string.Empty, "Default");

            #region Startupscreen and Registry

            var wnd = new MainWindow();
            SplashScreenWindow splashscreen = new SplashScreenWindow();
            splashscreen.ShowDialog();
            if (!splashscreen.Aborted)
            {
                wnd.Show();
                // Run blocks until the application shuts down, so the save below happens only
                // after the main window's lifetime.
                this.Run();
            }

            #endregion Startupscreen and Registry

            Setting.Save();
        }
    }
}
