/*
 * Lets the user edit h, b, d, load area, wind zone, ground category and wall region of a
 * WindOnVerticalWall, and shows the cpe, qz and we values that result. Each text box and combo box
 * handler writes its value into _Wind and then calls RefreshValues. RefreshValues shows _Wind's
 * results, and also those of a second object, _WindD, which copies the zone and ground category
 * but is fixed to the windowardDeep region. RefreshEnabled stays false until Window_Loaded has
 * filled the controls, so the change events raised during setup do not recalculate. Printing
 * passes both objects to an IPrinting service taken from a provider built by reflection.
 */
using OBDETIA.Contracts;
using OBDETIA.Services;
using SellaVia.Measurement;
using System;
using System.Configuration;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using WindDIN1055;
using WindDIN1055.Contract;
using WindDIN1055_4_2005_03;
using static WindDIN1055_4_2005_03.WindOnVerticalWall;

namespace OBDETIA.Windows.Controls.Wind
{
    /// <summary>
    /// Interaktionslogik für FrontWindow.xaml
    /// </summary>
    public partial class FrontWindow : UserControl
    {
        /// <summary>
        /// The object the user edits; it is also exposed through WindLoad, so outside callers share
        /// this same instance.
        /// </summary>
        WindOnVerticalWall _Wind = new WindOnVerticalWall();
        /// <summary>
        /// Gets only zone and ground category from _Wind; RefreshValues overwrites its region and
        /// dimensions on every refresh.
        /// </summary>
        WindOnVerticalWall _WindD = new WindOnVerticalWall();
        Matrix mat = Matrix.Identity;
        /// <summary>
        /// Guards RefreshValues while Window_Loaded fills combo boxes and text boxes, since each of
        /// those assignments fires a handler.
        /// </summary>
        bool RefreshEnabled = false;

        // IService Methode
        IServiceProvider serviceProvider;

        public FrontWindow()
        {
            InitializeComponent();
            // Only TextBoxes that are direct children of MainGrid get the select-all-on-focus
            // behaviour; nested boxes are not visited.
            foreach (UIElement u in MainGrid.Children)
            {
                TextBox tb = u as TextBox;
                if (tb != null)
                {
                    tb.GotFocus += new RoutedEventHandler(tb_GotFocus);
                    tb.LostFocus += new RoutedEventHandler(tb_LostFocus);
                }
            }

            //Init IServiceProvider by reflection
            serviceProvider = (IServiceProvider)Activator.CreateInstance(
                 ConfigurationManager.AppSettings.GetValues("IPrintingServiceFactory.Assembly")[0],
                 ConfigurationManager.AppSettings.GetValues("IPrintingServiceFactory.Class")[0]).Unwrap();

            // Both app settings keys must be present: indexing [0] into a missing GetValues result
            // fails the constructor.
            DataContext = new OBDETIA.ViewModel.WindLoadViewModel();
        }

        void tb_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            // Clears the selection only while the box still reports focus.
            if (tb.IsFocused)
            {
                tb.Select(0, 0);
            }
        }

        /// <summary>
        /// Selects the whole content on entry, so typing replaces the old number.
        /// </summary>
        void tb_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            tb.SelectAll();
        }

        private void textBox1_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            TextBox TB = (TextBox)sender;
            decimal result;
            // A keystroke is rejected unless the text it would produce (replacing the selection at
            // the caret) still parses as a number.
            string newText = TB.Text.Remove(TB.SelectionStart, TB.SelectionLength).Insert(TB.SelectionStart, e.Text);
            // For example, with "12" and the caret at the end, typing "x" tests "12x", which fails
            // to parse, so the key is swallowed.
            e.Handled = !decimal.TryParse(newText, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out result);
            // Writing "0" here raises the box's TextChanged handler, so the model is updated as
            // well.
            if (TB.Text.Length == 0)
                TB.Text = "0";
        }

        /// <summary>
        /// Adds the values in the order Enum.GetValues returns them. Setting SelectedIndex to 0
        /// raises SelectionChanged, so the matching handler stores that first value in _Wind.
        /// </summary>
        private void FillComboBox<T>(ComboBox box)
        {
            foreach (object type in Enum.GetValues(typeof(T)))
                box.Items.Add(type);
            box.SelectedIndex = 0;
        }

        /// <summary>
        /// Recomputes both result sets from the current model state; h is read again from the text
        /// box, not from _Wind. Any exception from parsing or calculation goes to the status bar
        /// and hides Print.
        /// </summary>
        void RefreshValues()
        {
            if (!RefreshEnabled) return;
            try
            {
                cpeLabel.Content = _Wind.cpe.ToString("0.#####");
                Linear h = MeasurementBase<Linear, SellaVia.Measurement.MeasurementUnit<Linear>>.Create(Convert.ToDouble(hNumericUpDown.Text), Linear.m);
                qzLabel.Content = String.Format("{0:0.###} kN/m²", _Wind.qzCalculation(h, Distributedload.kN_m2));
                weLabel.Content = String.Format("{0:0.###} kN/m²", _Wind.weCalculation(h, Distributedload.kN_m2));

                // _WindD follows _Wind's zone and ground category, but its region and dimensions
                // are fixed below, so the second result row depends only on zone, ground category
                // and h.
                _WindD.GeneralRuleGroundCategory = _Wind.GeneralRuleGroundCategory;
                _WindD.WindZone = _Wind.WindZone;

                _WindD.WallRegion = WindOnVerticalWall.WallRegionType.windowardDeep;
                //randtiefe für windowardDeep immer 0.5m
                _WindD.set_h(Linear.m, 0.5);
                _WindD.set_b(Linear.m, 1);
                _WindD.set_d(Linear.m, 1);
                _WindD.set_A(Surface.m2, 1);

                cpeLabeld.Content = _WindD.cpe.ToString("0.#####");
                qzLabeld.Content = String.Format("{0:0.###} kN/m²", _WindD.qzCalculation(h, Distributedload.kN_m2));
                weLabeld.Content = String.Format("{0:0.###} kN/m²", _WindD.weCalculation(h, Distributedload.kN_m2));

                // A successful run clears any earlier error and shows Print again.
                StatusBarMessageItem.Content = "";
                PrintToolStripMenuItem.Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                ShowExceptionInStatusbar(ex);
            }
        }

        /// <summary>
        /// Empties the main result labels and hides Print, so no stale values can be printed after
        /// a failure.
        /// </summary>
        void ShowExceptionInStatusbar(Exception ex)
        {
            cpeLabel.Content = "";
            qzLabel.Content = "";
            weLabel.Content = "";
            StatusBarMessageItem.Content = ex.Message;
            PrintToolStripMenuItem.Visibility = Visibility.Hidden;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            FillComboBox<WindOnVerticalWall.GeneralRuleGroundCategoryType>(GroundComboBox);
            FillComboBox<WindOnVerticalWall.WindZoneType>(WindZoneComboBox);
            FillComboBox<WindOnVerticalWall.WallRegionType>(WallRegionComboBox);
            // Removes the fourth wall region entry, so it cannot be chosen.
            WallRegionComboBox.Items.RemoveAt(3);
            hNumericUpDown.Text = _Wind.get_h(Linear.m).ToString("N2");
            bNumericUpDown.Text = _Wind.get_b(Linear.m).ToString("N2");
            dNumericUpDown.Text = _Wind.get_d(Linear.m).ToString("N2");
            LoadAreaNumericUpDown.Text = _Wind.get_A(Surface.m2).ToString("N2");
            // Calculation is enabled only now, after all controls hold _Wind's values; one
            // explicit refresh then fills the labels.
            RefreshEnabled = true;

            RefreshValues();
        }
        /// <summary>
        /// Limits h to 10 when zone Z3 is combined with ground category III, and to 25 in every
        /// case. Setting Text to the limit re-enters this handler with the allowed value, and this
        /// call then goes on with it: typing 30 shows the message and stores 25.
        /// </summary>
        private void hNumericUpDown_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (hNumericUpDown.Text.Length == 0)
                hNumericUpDown.Text = "0";
            if (_Wind.WindZone == WindOnVerticalWall.WindZoneType.Z3 && _Wind.GeneralRuleGroundCategory == WindOnVerticalWall.GeneralRuleGroundCategoryType.III && Convert.ToDouble(hNumericUpDown.Text) > 10)
            {
                MessageBox.Show(OBDETIA.Windows.Controls.Resources.Resource.BuildingGT10m, "OBDETIA", MessageBoxButton.OK, MessageBoxImage.Error);
                hNumericUpDown.Text = "10";
            }
            if (Convert.ToDouble(hNumericUpDown.Text) > 25)
            {
                MessageBox.Show(OBDETIA.Windows.Controls.Resources.Resource.BuildingGT25m, "OBDETIA", MessageBoxButton.OK, MessageBoxImage.Error);
                hNumericUpDown.Text = "25";
            }
            _Wind.set_h(Linear.m, Convert.ToDouble(hNumericUpDown.Text));
            // The h/d ratio is shown only when d is positive; for example h = 10 and d = 4 shows
            // "2.5".
            if (_Wind.get_d(Linear.m)>0)
            hdurchd.Text = string.Format("{0:0.###}", (_Wind.get_h(Linear.m) / _Wind.get_d(Linear.m)));
            RefreshValues();
        }

        private void bNumericUpDown_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (bNumericUpDown.Text.Length == 0)
                bNumericUpDown.Text = "0";
            _Wind.set_b(Linear.m, Convert.ToDouble(bNumericUpDown.Text));
            RefreshValues();
        }

        /// <summary>
        /// When d is 0 or less, hdurchd keeps its previous text. When h is 0, it shows "N.N"
        /// instead of a ratio.
        /// </summary>
        private void dNumericUpDown_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (dNumericUpDown.Text.Length == 0)
                dNumericUpDown.Text = "0";
            _Wind.set_d(Linear.m, Convert.ToDouble(dNumericUpDown.Text));
            if (_Wind.get_d(Linear.m) > 0)
            {
                if (_Wind.get_h(Linear.m)==0) hdurchd.Text = "N.N";
                else hdurchd.Text = string.Format("{0:0.###}", (_Wind.get_h(Linear.m) / _Wind.get_d(Linear.m)));
            }
            RefreshValues();
        }

        private void LoadAreaNumericUpDown_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (LoadAreaNumericUpDown.Text.Length == 0)
                LoadAreaNumericUpDown.Text = "0";
            _Wind.set_A(Surface.m2, Convert.ToDouble(LoadAreaNumericUpDown.Text));
            RefreshValues();
        }

        /// <summary>
        /// Stores nothing; it only triggers a recalculation.
        /// </summary>
        private void zNumericUpDown_TextChanged(object sender, TextChangedEventArgs e)
        {
            RefreshValues();
        }

        private void GroundComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The unboxing cast needs a selected item; WindZoneComboBox_SelectionChanged keeps one
            // selected while it trims this list.
            _Wind.GeneralRuleGroundCategory = (WindOnVerticalWall.GeneralRuleGroundCategoryType)GroundComboBox.SelectedItem;
            // Choosing category III while zone Z3 is set and h exceeds 10 resets h to 10; the
            // reset goes through hNumericUpDown_TextChanged.
            if (_Wind.WindZone == WindOnVerticalWall.WindZoneType.Z3 && _Wind.GeneralRuleGroundCategory == WindOnVerticalWall.GeneralRuleGroundCategoryType.III && _Wind.get_h(Linear.m) > 10)
            {
                MessageBox.Show(OBDETIA.Windows.Controls.Resources.Resource.BuildingGT10m, "OBDETIA", MessageBoxButton.OK, MessageBoxImage.Error);
                hNumericUpDown.Text = "10";
            }
            RefreshValues();
        }

        /// <summary>
        /// Rebuilds the ground category list for the zone: Z0 keeps only the first entry, Z1 and Z2
        /// keep two entries, and Z3 has three. Before removing items it selects index 0, so the
        /// selected item is never removed and SelectedItem stays non-null for the cast in
        /// GroundComboBox_SelectionChanged.
        /// </summary>
        private void WindZoneComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _Wind.WindZone = (WindOnVerticalWall.WindZoneType)WindZoneComboBox.SelectedItem;
            if (_Wind.WindZone == WindOnVerticalWall.WindZoneType.Z0)
            {
                GroundComboBox.SelectedIndex = 0;
                while (GroundComboBox.Items.Count > 1)
                    GroundComboBox.Items.RemoveAt(GroundComboBox.Items.Count - 1);
            }
            if (_Wind.WindZone == WindOnVerticalWall.WindZoneType.Z1 || _Wind.WindZone == WindOnVerticalWall.WindZoneType.Z2)
            {
                if (GroundComboBox.Items.Count > 2)
                {
                    GroundComboBox.SelectedIndex = 0;
                    // The list never holds more than three entries, so this removes the third one,
                    // III, when the user leaves Z3.
                    GroundComboBox.Items.RemoveAt(2);
                }
                if (GroundComboBox.Items.Count < 2)
                    GroundComboBox.Items.Add(GeneralRuleGroundCategoryType.II);
            }
            if (_Wind.WindZone == WindOnVerticalWall.WindZoneType.Z3)
            {
                // Under Z3 the current selection is kept; II and III are only appended if missing.
                int index = GroundComboBox.SelectedIndex;
                if (GroundComboBox.Items.Count < 2)
                    GroundComboBox.Items.Add(GeneralRuleGroundCategoryType.II);
                if (GroundComboBox.Items.Count < 3)
                    GroundComboBox.Items.Add(GeneralRuleGroundCategoryType.III);
                GroundComboBox.SelectedIndex = index;
            }
            RefreshValues();
        }

        private void WallRegionComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _Wind.WallRegion = (WindOnVerticalWall.WallRegionType)WallRegionComboBox.SelectedItem;
            RefreshValues();
        }

        /// <summary>
        /// Prints both objects, _Wind first, then the windowardDeep one. Nothing happens if the
        /// provider supplies no IPrinting.
        /// </summary>
        private void PrintToolStripMenuItem_Click(object sender, RoutedEventArgs e)
        {
            IPrinting print = serviceProvider.GetService(typeof(IPrinting)) as IPrinting;
            if (print != null)
            {
                print.print(_Wind);
                print.print(_WindD);
            }
        }
        /// <summary>
        /// Requires the control to sit in a Grid whose parent is a Window; any other layout makes
        /// the cast or the DialogResult call fail.
        /// </summary>
        private void PrintToolOk_Click(object sender, RoutedEventArgs e)
        {
            (((Grid)Parent).Parent as Window).DialogResult = true;
            (((Grid)Parent).Parent as Window).Close();
        }

        /// <summary>
        /// Same hosting requirement as PrintToolOk_Click, with a false result.
        /// </summary>
        private void PrintToolCancel_Click(object sender, RoutedEventArgs e)
        {
            (((Grid)Parent).Parent as Window).DialogResult = false;
            (((Grid)Parent).Parent as Window).Close();
        }

        /// <summary>
        /// provides WindOnVerticalWall object to be accessible externally
        /// </summary>
        public WindOnVerticalWall WindLoad
        {
            get
            {
                return _Wind;
            }
        }
    }
}
