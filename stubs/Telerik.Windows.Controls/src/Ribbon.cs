// Stand-in for Telerik UI for WPF's ribbon: a tab control whose first tab ("File") holds the quick
// access toolbar in its header and the backstage as its content; ribbon tabs hold groups of buttons,
// toggle buttons, split buttons with a drop-down, and galleries.
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using Telerik.Windows;
using Telerik.Windows.Controls.RibbonView;

namespace Telerik.Windows.Controls.RibbonView
{
    public enum ButtonSize
    {
        Small,
        Large
    }
}

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// In this stub the backstage sits in an ordinary first tab named File, which counts in Items
    /// and SelectedIndex. In Telerik's RadRibbonView, the backstage opens from the application
    /// button and covers the window, and it is not one of the ribbon tabs.
    /// </summary>
    public class RadRibbonView : TabControl
    {
        public static readonly RoutedEvent HelpRequestedEvent = EventManager.RegisterRoutedEvent("HelpRequested", RoutingStrategy.Bubble,
            typeof(EventHandler<RadRoutedEventArgs>), typeof(RadRibbonView));

        private readonly TabItem m_fileTab = new TabItem();
        private readonly StackPanel m_fileHeader = new StackPanel { Orientation = Orientation.Horizontal };
        private QuickAccessToolBar m_quickAccessToolBar;

        public RadRibbonView()
        {
            m_fileHeader.Children.Add(new TextBlock { Text = "File", VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(0, 0, 4, 0) });
            m_fileTab.Header = m_fileHeader;
            Items.Add(m_fileTab);
        }

        /// <summary>Raised by F1 in the ribbon.</summary>
        public event EventHandler<RadRoutedEventArgs> HelpRequested
        {
            add { AddHandler(HelpRequestedEvent, value); }
            remove { RemoveHandler(HelpRequestedEvent, value); }
        }

        public QuickAccessToolBar QuickAccessToolBar
        {
            get { return m_quickAccessToolBar; }
            set
            {
                if (m_quickAccessToolBar != null)
                    m_fileHeader.Children.Remove(m_quickAccessToolBar);
                m_quickAccessToolBar = value;
                if (value != null)
                    m_fileHeader.Children.Add(value);
            }
        }

        public RadRibbonBackstage Backstage
        {
            get { return m_fileTab.Content as RadRibbonBackstage; }
            set { m_fileTab.Content = value; }
        }

        /// <summary>True while the File tab with the backstage is shown; closing it shows the next tab.</summary>
        public bool IsBackstageOpen
        {
            get { return m_fileTab.IsSelected; }
            set
            {
                if (value)
                    m_fileTab.IsSelected = true;
                else if (m_fileTab.IsSelected && Items.Count > 1)
                    SelectedIndex = Items.IndexOf(m_fileTab) == 0 ? 1 : 0;
            }
        }

        /// <summary>Opens on the first ribbon tab, not on the File tab.</summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            if (SelectedIndex <= 0 && Items.Count > 1)
                SelectedIndex = 1;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.F1)
            {
                RaiseEvent(new RadRoutedEventArgs(HelpRequestedEvent, this));
                e.Handled = true;
                return;
            }
            base.OnKeyDown(e);
        }
    }

    public class QuickAccessToolBar : ToolBar
    {
    }

    public class RadRibbonBackstage : TabControl
    {
        public RadRibbonBackstage()
        {
            TabStripPlacement = Dock.Left;
        }
    }

    /// <summary>
    /// An entry of the backstage: a click raises Click; an entry that is not selectable only raises Click.
    /// The default entry is the one selected at first.
    /// </summary>
    public class RadRibbonBackstageItem : TabItem
    {
        public static readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent("Click", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(RadRibbonBackstageItem));

        public static readonly DependencyProperty IsSelectableProperty = DependencyProperty.Register("IsSelectable", typeof(bool),
            typeof(RadRibbonBackstageItem), new PropertyMetadata(true));

        public static readonly DependencyProperty IsDefaultProperty = DependencyProperty.Register("IsDefault", typeof(bool),
            typeof(RadRibbonBackstageItem), new PropertyMetadata(false, (d, e) => { if ((bool)e.NewValue) ((TabItem)d).IsSelected = true; }));

        public event RoutedEventHandler Click
        {
            add { AddHandler(ClickEvent, value); }
            remove { RemoveHandler(ClickEvent, value); }
        }

        public bool IsSelectable
        {
            get { return (bool)GetValue(IsSelectableProperty); }
            set { SetValue(IsSelectableProperty, value); }
        }

        public bool IsDefault
        {
            get { return (bool)GetValue(IsDefaultProperty); }
            set { SetValue(IsDefaultProperty, value); }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(ClickEvent, this));
            if (!IsSelectable)
            {
                e.Handled = true;
                return;
            }
            base.OnMouseLeftButtonDown(e);
        }
    }

    /// <summary>A ribbon tab: its groups stand side by side.</summary>
    [ContentProperty("Items")]
    public class RadRibbonTab : TabItem
    {
        private readonly ItemsControl m_groups = new ItemsControl { ItemsPanel = Panel(Orientation.Horizontal) };

        public RadRibbonTab()
        {
            Content = m_groups;
        }

        public ItemCollection Items
        {
            get { return m_groups.Items; }
        }

        internal static ItemsPanelTemplate Panel(Orientation orientation)
        {
            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, orientation);
            return new ItemsPanelTemplate(panel);
        }
    }

    /// <summary>A group of a ribbon tab: its controls side by side, the header below.</summary>
    public class RadRibbonGroup : HeaderedItemsControl
    {
        /// <summary>
        /// The group always keeps its full layout. Unlike Telerik's RadRibbonGroup, it does not
        /// switch to smaller variants or collapse when the ribbon gets narrower.
        /// </summary>
        public RadRibbonGroup()
        {
            ItemsPanel = RadRibbonTab.Panel(Orientation.Horizontal);
            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(DockPanel));
            FrameworkElementFactory header = new FrameworkElementFactory(typeof(ContentPresenter));
            header.SetValue(DockPanel.DockProperty, Dock.Bottom);
            header.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            header.SetValue(ContentPresenter.ContentSourceProperty, "Header");
            panel.AppendChild(header);
            panel.AppendChild(new FrameworkElementFactory(typeof(ItemsPresenter)));
            Template = new ControlTemplate(typeof(RadRibbonGroup)) { VisualTree = panel };
            Margin = new Thickness(2, 0, 2, 0);
        }
    }

    /// <summary>A ribbon button: shows its Text, below its LargeImage when there is one (32 pixels when Large).</summary>
    public class RadRibbonButton : Button
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(RadRibbonButton),
            new PropertyMetadata(null, (d, e) => ((RadRibbonButton)d).ShowContent()));

        public static readonly DependencyProperty SizeProperty = DependencyProperty.Register("Size", typeof(ButtonSize), typeof(RadRibbonButton),
            new PropertyMetadata(ButtonSize.Small, (d, e) => ((RadRibbonButton)d).ShowContent()));

        public static readonly DependencyProperty LargeImageProperty = DependencyProperty.Register("LargeImage", typeof(ImageSource),
            typeof(RadRibbonButton), new PropertyMetadata(null, (d, e) => ((RadRibbonButton)d).ShowContent()));

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public ButtonSize Size
        {
            get { return (ButtonSize)GetValue(SizeProperty); }
            set { SetValue(SizeProperty, value); }
        }

        public ImageSource LargeImage
        {
            get { return (ImageSource)GetValue(LargeImageProperty); }
            set { SetValue(LargeImageProperty, value); }
        }

        /// <summary>
        /// This stub has no SmallImage. A small button shows LargeImage scaled to 16 pixels,
        /// whereas Telerik's ribbon buttons use SmallImage at the small size.
        /// </summary>
        private void ShowContent()
        {
            if (LargeImage == null)
            {
                Content = Text;
                return;
            }
            double side = Size == ButtonSize.Large ? 32 : 16;
            StackPanel panel = new StackPanel();
            panel.Children.Add(new Image { Source = LargeImage, Width = side, Height = side });
            panel.Children.Add(new TextBlock { Text = Text, HorizontalAlignment = HorizontalAlignment.Center });
            Content = panel;
        }
    }

    public class RadRibbonToggleButton : ToggleButton
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(RadRibbonToggleButton),
            new PropertyMetadata(null, (d, e) => ((RadRibbonToggleButton)d).Content = e.NewValue));

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
    }

    /// <summary>
    /// A button with a drop-down: IsOpen shows DropDownContent below the button. A click raises Click and,
    /// when IsToggle, toggles IsChecked.
    /// </summary>
    public class RadSplitButton : ToggleButton
    {
        public static readonly DependencyProperty IsToggleProperty = DependencyProperty.Register("IsToggle", typeof(bool), typeof(RadSplitButton),
            new PropertyMetadata(false));

        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register("IsOpen", typeof(bool), typeof(RadSplitButton),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty DropDownContentProperty = DependencyProperty.Register("DropDownContent", typeof(object),
            typeof(RadSplitButton), new PropertyMetadata(null, (d, e) => ((RadSplitButton)d).m_dropDown.Content = e.NewValue));

        private readonly Popup m_popup;
        private readonly ContentControl m_dropDown = new ContentControl();

        public RadSplitButton()
        {
            m_popup = new Popup { PlacementTarget = this, Placement = PlacementMode.Bottom, StaysOpen = false };
            m_popup.Child = new Border { Child = m_dropDown, Background = SystemColors.WindowBrush, BorderBrush = SystemColors.ActiveBorderBrush, BorderThickness = new Thickness(1) };
            m_popup.SetBinding(Popup.IsOpenProperty, new Binding("IsOpen") { Source = this, Mode = BindingMode.TwoWay });
            AddLogicalChild(m_popup);
        }

        public bool IsToggle
        {
            get { return (bool)GetValue(IsToggleProperty); }
            set { SetValue(IsToggleProperty, value); }
        }

        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        public object DropDownContent
        {
            get { return GetValue(DropDownContentProperty); }
            set { SetValue(DropDownContentProperty, value); }
        }

        protected override IEnumerator LogicalChildren
        {
            get
            {
                ArrayList children = new ArrayList();
                IEnumerator content = base.LogicalChildren;
                while (content != null && content.MoveNext())
                    children.Add(content.Current);
                children.Add(m_popup);
                return children.GetEnumerator();
            }
        }

        protected override void OnToggle()
        {
            if (IsToggle)
                base.OnToggle();
        }
    }

    /// <summary>A split button of the ribbon: its Text and an arrow that opens the drop-down.</summary>
    public class RadRibbonSplitButton : RadSplitButton
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(RadRibbonSplitButton),
            new PropertyMetadata(null, (d, e) => ((RadRibbonSplitButton)d).m_text.Text = (string)e.NewValue));

        private readonly TextBlock m_text = new TextBlock { VerticalAlignment = VerticalAlignment.Center };

        public RadRibbonSplitButton()
        {
            // In this stub the arrow is a separate toggle bound to IsOpen, while a click anywhere
            // else on the button raises Click and toggles only when IsToggle is set.
            ToggleButton arrow = new ToggleButton { Content = "\u25BE", Margin = new Thickness(4, 0, 0, 0), Padding = new Thickness(2, 0, 2, 0) };
            arrow.SetBinding(ToggleButton.IsCheckedProperty, new Binding("IsOpen") { Source = this, Mode = BindingMode.TwoWay });
            StackPanel panel = new StackPanel { Orientation = Orientation.Horizontal };
            panel.Children.Add(m_text);
            panel.Children.Add(arrow);
            Content = panel;
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
    }

    public class RadGallery : ListBox
    {
    }

    public class RadGalleryItem : ListBoxItem
    {
    }
}
