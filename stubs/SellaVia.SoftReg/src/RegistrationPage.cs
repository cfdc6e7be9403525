// Licence stand-in: the registration dialog the program's Registration command opens. It shows the
// refusing licence's registration panel, so every key entered is rejected.
using System.Windows;
using SellaVia.SoftReg;
using SellaVia.SoftReg.Auto;

namespace SellaVia.WPF
{
    public class RegistrationPage : Window
    {
        public RegistrationPage()
        {
            Title = "Registration";
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            RegistrationControl control = new RegistrationControl(SRFactory.SoftReg(string.Empty, string.Empty), false, false, true, false, string.Empty);
            control.InitializeComponent();
            control.Canceling += (sender, e) => Close();
            Content = control;
        }
    }
}
