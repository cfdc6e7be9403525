using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using OBDETIA.ViewModel;

namespace OBDETIA.Windows.Controls
{
    /// <summary>
    /// The controls' common base, as XAML names it in property elements
    /// (&lt;local:InputControlBase.CommandBindings&gt;).
    /// </summary>
    public class InputControlBase : UserControl
    {
    }

    /// <summary>
    /// Base of the controls that show a view model of type T. The view model is created before the
    /// derived constructor runs InitializeComponent and is the DataContext; its PropertyChanged goes to
    /// OnPropertyChanged, and the control's Loaded and Unloaded go to its OnLoaded and OnUnLoaded.
    /// </summary>
    public class InputControlBase<T> : InputControlBase where T : ViewModelBase, new()
    {
        public InputControlBase()
        {
            ViewModel = new T();
            DataContext = ViewModel;
            ViewModel.PropertyChanged += OnPropertyChanged;
            Loaded += InputControlBase_Loaded;
            Unloaded += InputControlBase_Unloaded;
        }

        public T ViewModel { get; private set; }

        /// <summary>
        /// A property of the view model changed.
        /// </summary>
        protected virtual void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        private void InputControlBase_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel.OnLoaded();
        }

        private void InputControlBase_Unloaded(object sender, RoutedEventArgs e)
        {
            ViewModel.OnUnLoaded();
        }
    }
}
