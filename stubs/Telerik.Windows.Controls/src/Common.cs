// Stand-in for Telerik UI for WPF: windows, plain controls, theme settings, tree helpers and the
// MVVM helpers (ViewModelBase, DelegateCommand), each on the nearest WPF class.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace Telerik.Windows.Controls
{
    public class RadWindow : Window
    {
    }

    public class RadRibbonWindow : Window
    {
        /// <summary>Whether the window takes the operating system's theme; the stand-in draws a plain window either way.</summary>
        public static bool IsWindowsThemeEnabled { get; set; }
    }

    public class RadButton : Button
    {
    }

    public class RadListBox : ListBox
    {
    }

    public class RadExpander : Expander
    {
    }

    public class RadProgressBar : ProgressBar
    {
    }

    /// <summary>Shows the PDF file DocumentSource names through the system's browser control (and its PDF reader).</summary>
    public class RadPdfViewer : ContentControl
    {
        public static readonly DependencyProperty DocumentSourceProperty = DependencyProperty.Register("DocumentSource", typeof(Uri), typeof(RadPdfViewer),
            new PropertyMetadata(null, (d, e) => ((RadPdfViewer)d).Show((Uri)e.NewValue)));

        public Uri DocumentSource
        {
            get { return (Uri)GetValue(DocumentSourceProperty); }
            set { SetValue(DocumentSourceProperty, value); }
        }

        private void Show(Uri source)
        {
            WebBrowser browser = new WebBrowser();
            Content = browser;
            browser.Navigate(source);
        }
    }

    /// <summary>
    /// Shows its content and, while busy, the wait cursor over it.
    /// </summary>
    public class RadBusyIndicator : ContentControl
    {
        public static readonly DependencyProperty IsBusyProperty = DependencyProperty.Register("IsBusy", typeof(bool), typeof(RadBusyIndicator),
            new PropertyMetadata(false, (d, e) => ((RadBusyIndicator)d).Cursor = (bool)e.NewValue ? Cursors.Wait : null));

        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }
    }

    /// <summary>A set of controls' looks; the stand-in keeps the WPF look.</summary>
    public abstract class Theme
    {
    }

    public class Windows8Theme : Theme
    {
    }

    public static class StyleManager
    {
        public static Theme ApplicationTheme { get; set; }
    }

    /// <summary>The colours of the Windows8 theme.</summary>
    public class Windows8Palette
    {
        private static readonly Windows8Palette m_palette = new Windows8Palette();

        public static Windows8Palette Palette
        {
            get { return m_palette; }
        }

        public Color AccentColor { get; set; }
        public Color MainColor { get; set; }
        public Color BasicColor { get; set; }
        public Color StrongColor { get; set; }
        public Color MarkerColor { get; set; }
    }

    public static class ChildrenOfTypeExtensions
    {
        /// <summary>
        /// Every element of type T below the element in the visual tree, nearest first.
        /// </summary>
        public static IEnumerable<T> ChildrenOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            Queue<DependencyObject> queue = new Queue<DependencyObject>();
            queue.Enqueue(element);
            while (queue.Count > 0)
            {
                DependencyObject current = queue.Dequeue();
                if (!(current is Visual || current is Visual3D))
                    continue;
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(current); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(current, i);
                    if (child is T)
                        yield return (T)child;
                    queue.Enqueue(child);
                }
            }
        }
    }

    public static class ParentOfTypeExtensions
    {
        /// <summary>
        /// The nearest element of type T above the element (logical parent first, so it also leaves a
        /// drop-down's popup), or null.
        /// </summary>
        public static T ParentOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            DependencyObject current = element;
            while (current != null)
            {
                DependencyObject parent = LogicalTreeHelper.GetParent(current);
                if (parent == null && (current is Visual || current is Visual3D))
                    parent = VisualTreeHelper.GetParent(current);
                if (parent is T)
                    return (T)parent;
                current = parent;
            }
            return null;
        }
    }

    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>A command that always runs its action.</summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action<object> m_execute;

        public DelegateCommand(Action<object> execute)
        {
            m_execute = execute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            m_execute(parameter);
        }
    }
}
