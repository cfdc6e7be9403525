/*
 * Modal dialog that edits a dimension label: the caller sets Dimtext and Location, shows the
 * dialog, and reads Dimtext back afterwards. Enter accepts and Escape cancels.
 */
using System.Windows;

namespace DrawToolsLib
{
    /// <summary>
    /// Логика взаимодействия для DimEditor.xaml
    /// </summary>
    public partial class DimEditor : Window
    {
        string dimtext;
        Point locationPt;
        public DimEditor()
        {            
            InitializeComponent();
        }
       
        public string Dimtext
        {
            set { dimtext = value; }
            get { return dimtext; }
        }

        public Point Location
        {
            set { locationPt = value; }
            get { return locationPt; }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.Top = locationPt.Y;
            this.Left = locationPt.X;

            // All the text is selected on load, so typing replaces it at once.
            dimtxt.Text = dimtext;
            dimtxt.Focus();
            dimtxt.SelectAll();
        }
        private void Button1Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Button2Click(object sender, RoutedEventArgs e)
        {
            double val;
            // The text is stored only if it parses as a number, such as 25.4. Otherwise Dimtext
            // keeps its old value, while the dialog still reports true.
            if (double.TryParse(dimtxt.Text, out val)) dimtext = dimtxt.Text;

            DialogResult = true;

            Close();
        }

        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape) Close();
            // Return calls the OK handler directly, and the handler does not use the null event
            // arguments.
            if (e.Key == System.Windows.Input.Key.Return) Button2Click(sender, null);
        }
    }
}
