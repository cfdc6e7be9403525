/*
 * Code-behind for a resource dictionary: the constructor loads its XAML, and two text box handlers
 * select all text when a box gets focus and clear the selection when it loses it.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace OBDETIA.Windows.Controls.Wind
{
    /// <summary>
    /// Interaktionslogik für Theme3.xaml
    /// </summary>
    public partial class Theme3 : ResourceDictionary
    {
        public Theme3()
        {
            InitializeComponent();
        }

        void tb_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            if (tb.IsFocused)
            {
                tb.Select(0, 0);
            }
        }

        void tb_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            tb.SelectAll();
        }
    }
}
