// Licence stand-in for SellaVia.SoftReg.Auto's registration panel: a key box whose every key is
// rejected by the refusing licence, a Start button that is enabled only for a valid licence (never),
// and a Cancel button.
using System;
using System.Windows;
using System.Windows.Controls;
using SellaVia.SoftReg;

namespace SellaVia.SoftReg.Auto
{
    public class RegistrationControl : UserControl
    {
        private readonly IHDSoftReg m_softReg;
        private readonly bool m_showStart;
        private readonly bool m_showCancel;
        private readonly string m_text;
        private Button m_startButton;

        /// <param name="softReg">the licence the keys are checked against</param>
        /// <param name="showStart">shows the Start button (raises OkStart)</param>
        /// <param name="option2">kept; has no effect in the stand-in</param>
        /// <param name="showCancel">shows the Cancel button (raises Canceling)</param>
        /// <param name="option4">kept; has no effect in the stand-in</param>
        /// <param name="text">text above the key box; empty for the default</param>
        public RegistrationControl(IHDSoftReg softReg, bool showStart, bool option2, bool showCancel, bool option4, string text)
        {
            m_softReg = softReg;
            m_showStart = showStart;
            m_showCancel = showCancel;
            m_text = string.IsNullOrEmpty(text) ? "This copy is not registered. Please enter your registration key." : text;
        }

        /// <summary>Raised by Start; Start is enabled only while the licence is valid.</summary>
        public event EventHandler OkStart;

        public event EventHandler Canceling;

        /// <summary>
        /// Builds the panel (once).
        /// </summary>
        public void InitializeComponent()
        {
            if (Content != null)
                return;
            StackPanel panel = new StackPanel { Margin = new Thickness(8) };
            panel.Children.Add(new TextBlock { Text = m_text, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 0, 0, 4) });
            TextBox keyBox = new TextBox { MinWidth = 240, Margin = new Thickness(0, 0, 0, 4) };
            panel.Children.Add(keyBox);
            TextBlock state = new TextBlock { Margin = new Thickness(0, 0, 0, 4) };
            panel.Children.Add(state);

            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            Button register = new Button { Content = "Register", Margin = new Thickness(4, 0, 0, 0), MinWidth = 75 };
            register.Click += (sender, e) =>
            {
                bool accepted = m_softReg != null && m_softReg.Register(keyBox.Text.Trim());
                state.Text = accepted ? "The key is accepted." : "The key is not valid.";
                UpdateStart();
            };
            buttons.Children.Add(register);
            m_startButton = new Button { Content = "Start", Margin = new Thickness(4, 0, 0, 0), MinWidth = 75,
                Visibility = m_showStart ? Visibility.Visible : Visibility.Collapsed };
            m_startButton.Click += (sender, e) => { if (OkStart != null) OkStart(this, EventArgs.Empty); };
            buttons.Children.Add(m_startButton);
            Button cancel = new Button { Content = "Cancel", Margin = new Thickness(4, 0, 0, 0), MinWidth = 75,
                Visibility = m_showCancel ? Visibility.Visible : Visibility.Collapsed };
            cancel.Click += (sender, e) => { if (Canceling != null) Canceling(this, EventArgs.Empty); };
            buttons.Children.Add(cancel);
            panel.Children.Add(buttons);
            Content = panel;
            UpdateStart();
        }

        private void UpdateStart()
        {
            m_startButton.IsEnabled = m_softReg != null && m_softReg.IsOk;
        }
    }

    /// <summary>
    /// The registration panel in a dialog window: Cancel closes it, Start (valid licence only) closes it with true.
    /// </summary>
    public class RegistrationWindow : Window
    {
        public RegistrationWindow(IHDSoftReg softReg, bool showStart, bool option2, bool showCancel, bool option4, string text)
        {
            Title = "Registration";
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            RegistrationControl control = new RegistrationControl(softReg, showStart, option2, showCancel, option4, text);
            control.InitializeComponent();
            control.OkStart += (sender, e) => DialogResult = true;
            control.Canceling += (sender, e) => Close();
            Content = control;
        }
    }
}
