using System.Windows;

namespace OBDETIA.Windows
{
    /// <summary>
    /// The about box: product, release and authors from <see cref="OBDETIA.ViewModel.Class.AboutViewModel"/>.
    /// </summary>
    public partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            InitializeComponent();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
