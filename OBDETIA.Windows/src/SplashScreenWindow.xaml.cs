/*
 * Runs the startup splash screen that sets the window title, lets the user pick a display language
 * and starts the program through the view model. When the window loads, it checks registration
 * and, if needed, embeds a registration control whose OK or cancel events lead to the same start
 * or close paths as the window's own buttons. Aborted starts true and turns false only when the
 * view model's Start succeeds, so any other way of closing tells the caller not to continue.
 */
using System.Windows;
using SellaVia.SoftReg;
using System.Windows.Input;
using SellaVia.SoftReg.Auto;
using OBDETIA.Windows.Commands;
using System.Reflection;
using OBDETIA.ViewModel;
using System;
using System.Windows.Controls;

namespace OBDETIA.Windows
{
    /// <summary>
    /// Interaktionslogik für SplashScreenWindow.xaml
    /// </summary>
    public partial class SplashScreenWindow : Window
    {
        #region Fields

        private IHDSoftReg softReg = SRFactory.SoftReg("5AB", "REG_KEY_PLACEHOLDER");
        /// <summary>
        /// Stays true unless Start succeeds, so closing by cancel or the window frame counts as
        /// aborted.
        /// </summary>
        private bool aborted = true;
        private SplashScreenViewModel mViewModel = null;
        private EventHandler mLanguageChangedEventListener = null;

        #endregion Fields

        #region Constructors

        public SplashScreenWindow()
        {
            this.InitializeComponent();
            // The entry assembly must carry an AssemblyDescription attribute; otherwise indexing
            // the empty result array throws.
            string description = ((AssemblyDescriptionAttribute)(Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false)[0])).Description;
            this.Title = "OBDETIA " + description;

            mViewModel = new SplashScreenViewModel();
            this.DataContext = mViewModel;

            // The handler is kept in a field so the same delegate can be removed again in
            // StartButton_Click.
            mLanguageChangedEventListener = new EventHandler(OnLanguageChanged);
            ((ICommand)CommandProvider.cmdCultureChange).CanExecuteChanged += mLanguageChangedEventListener;
        }

        #endregion Constructors

        #region Properties

        public bool Aborted
        {
            get { return this.aborted; }
        }

        #endregion Properties

        #region Methods

        private void StartButton_Click(object sender, RoutedEventArgs e)
        {
            if (mViewModel != null)
            {
                // A missing view model leaves aborted at true.
                aborted = !mViewModel.Start();
            }

            ((ICommand)CommandProvider.cmdCultureChange).CanExecuteChanged -= mLanguageChangedEventListener;

            this.Close();
        }

        private void DalnonoRegistrationBorder_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Runs whenever the registration border appears or disappears; Hidden rather than
            // Collapsed keeps the button's layout space while registration is not valid.
            this.StartButton.Visibility = (this.softReg.IsOk ? Visibility.Visible : Visibility.Hidden);
        }

        private void DalnonoRegistrationView_Canceled(object sender, EventArgs e)
        {
            this.Close();
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedCountryIndex must point into Countries, since it is used directly as an
            // index.
            if (CommandProvider.cmdCultureChange.CanExecute(mViewModel.Countries[mViewModel.SelectedCountryIndex].CultureInfo))
                CommandProvider.cmdCultureChange.Execute(mViewModel.Countries[mViewModel.SelectedCountryIndex].CultureInfo);
        }

        public new void Close()
        {
            base.Close();
        }

        private void OnLanguageChanged(object sender, EventArgs e)
        {
            // Setting DataContext to null and then back makes every binding re-evaluate, so text
            // bound to the view model is refreshed in the new language.
            var dataContext = this.DataContext;
            this.DataContext = null;
            this.DataContext = dataContext;
        }

        private void Image_MouseDown(object sender, MouseButtonEventArgs e)
        {
            AboutWindow aboutWindow = new AboutWindow();
            aboutWindow.ShowDialog();
        }

        private void DalnonoRegistrationView_Started(object sender, EventArgs e)
        {
            this.StartButton_Click(sender, null);
        }

        public void CheckVersionLimit()
        {
            if (softReg != null)
            {
                // The check shows the registration control when the stored registration fails or
                // fewer than 30 units of term remain; for example, a term of 45 with a passing
                // check collapses the border, while a term of 20 shows it. Because the single |
                // does not short-circuit, RemainingTerm is read in both cases.
                if (!(softReg.CheckFromSettings()) | (softReg.RemainingTerm < 30))
                {
                    RegistrationControl regDlg = new RegistrationControl(softReg, true, false, true, false, "");
                    regDlg.InitializeComponent();
                    this.DalnonoRegistrationBorder.Child = regDlg;
                    this.DalnonoRegistrationBorder.Visibility = Visibility.Visible;

                    // Confirming registration goes through the normal start path, while canceling
                    // closes the window and leaves Aborted true.
                    regDlg.OkStart += new EventHandler((object s, EventArgs e) => SplashRegistration_Start(s, null));
                    regDlg.Canceling += new EventHandler((object s, EventArgs e) => Close());
                }
                else
                {
                    this.DalnonoRegistrationBorder.Visibility = Visibility.Collapsed;
                }
            }
        }

        private void SplashRegistration_Start(object sender, EventArgs e)
        {
            this.StartButton_Click(sender, null);
        }

        private void SplashScreen_Loaded(object sender, RoutedEventArgs e)
        {
            // The registration check runs on load rather than in the constructor, once the
            // window's named elements are in place.
            CheckVersionLimit();
        }

        #endregion Methods
    }
}
