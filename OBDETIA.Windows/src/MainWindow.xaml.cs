/*
 * The main ribbon window creates its view model and sets it as DataContext. It sets the Telerik
 * Windows8 theme and palette colors before InitializeComponent builds the XAML, and forwards load
 * and close events to the view model. On closing it saves the client page layout first. On load it
 * resizes the window's icon part.
 */
using OBDETIA.Windows.Controls;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Linq;
using Telerik.Windows.Controls;

namespace OBDETIA.Windows
{
    public partial class MainWindow : RadRibbonWindow
    {
        static MainWindow()
        {
            // Set in the static constructor, so it is in place before any MainWindow instance is
            // created.
            RadRibbonWindow.IsWindowsThemeEnabled = false;             
        }
        MainWindowViewModel m_viewModel = null;
        public MainWindow()
        {
            m_viewModel = new MainWindowViewModel(this);
            this.DataContext = m_viewModel;

            StyleManager.ApplicationTheme = new Windows8Theme();
            Windows8Palette.Palette.AccentColor = (Color)System.Windows.Media.ColorConverter.ConvertFromString("#FF2A579A");
            Windows8Palette.Palette.MainColor = (Color)System.Windows.Media.ColorConverter.ConvertFromString("#FFFFFFFF");
            Windows8Palette.Palette.BasicColor = (Color)System.Windows.Media.ColorConverter.ConvertFromString("#FFABABAB");
            Windows8Palette.Palette.StrongColor = (Color)System.Windows.Media.ColorConverter.ConvertFromString("#FF3A3636");
            Windows8Palette.Palette.MarkerColor = (Color)System.Windows.Media.ColorConverter.ConvertFromString("#FF444444");

            InitializeComponent();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // The layout is saved before the view model handles closing, which may set e.Cancel.
            // So it is saved even when closing is then cancelled.
            ClientPage.SavelayoutToFile();
            m_viewModel.Window_Closing(sender, e);
        }

        private void Windows_Loaded(object sender, RoutedEventArgs e)
        {
            m_viewModel.Windows_Loaded(sender, e);

            // Template parts such as PART_Icon exist among visual children only once the template
            // is applied, so this runs in Loaded. A missing part is simply skipped.
            var icon = this.ChildrenOfType<Image>().FirstOrDefault(x => x.Name == "PART_Icon");

            if (icon != null)
            {
                icon.Width = 16;
                icon.Height = 16;
            }
        }
    }
}
