using System.Windows.Input;

namespace OBDETIA.Windows.Commands
{
    /// <summary>
    /// The program's shared commands. The routed ones are bound to their handlers by the main window,
    /// cmdWindWizard by the loads pane (LoadInputControl); cmdApply writes the edited position back into
    /// the project, cmdCultureChange switches the language.
    /// </summary>
    public static class CommandProvider
    {
        public static readonly RoutedUICommand cmdAbout = new RoutedUICommand("About", "cmdAbout", typeof(CommandProvider));
        public static readonly RoutedUICommand cmdContacts = new RoutedUICommand("Contact us", "cmdContacts", typeof(CommandProvider));
        public static readonly RoutedUICommand cmdDalnonoHome = new RoutedUICommand("Home page", "cmdDalnonoHome", typeof(CommandProvider));
        public static readonly RoutedUICommand cmdRegistration = new RoutedUICommand("Registration", "cmdRegistration", typeof(CommandProvider));
        public static readonly RoutedUICommand cmdNewPos = new RoutedUICommand("New position", "cmdNewPos", typeof(CommandProvider));
        public static readonly RoutedUICommand cmdResetPos = new RoutedUICommand("Reset position", "cmdResetPos", typeof(CommandProvider));
        public static readonly RoutedUICommand cmdBom = new RoutedUICommand("Bill of materials", "cmdBom", typeof(CommandProvider));
        public static readonly RoutedUICommand cmdTenderText = new RoutedUICommand("Tender text", "cmdTenderText", typeof(CommandProvider));
        public static readonly RoutedUICommand cmdOBDETIAApproval = new RoutedUICommand("Approval", "cmdOBDETIAApproval", typeof(CommandProvider));
        public static readonly RoutedUICommand cmdProductInfo = new RoutedUICommand("Product information", "cmdProductInfo", typeof(CommandProvider));
        public static readonly RoutedUICommand cmdWindWizard = new RoutedUICommand("Wind load DIN 1055-4", "cmdWindWizard", typeof(CommandProvider));

        /// <summary>
        /// A <see cref="PositionApplyCommand"/>; its parameter is the edited IPosition.
        /// </summary>
        public static readonly ICommand cmdApply = new PositionApplyCommand();

        /// <summary>
        /// A <see cref="CultureChangeCommand"/>; its parameter is the new CultureInfo.
        /// </summary>
        public static readonly ICommand cmdCultureChange = new CultureChangeCommand();
    }
}
