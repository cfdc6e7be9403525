// Stand-in for Telerik UI for WPF: a tree view whose items can carry check boxes. An item's CheckState
// is shown in its check box, and each change raises the tree's Checked or Unchecked event from the item.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Telerik.Windows;

namespace Telerik.Windows.Controls
{
    /// <summary>What the option elements of the items are.</summary>
    public enum OptionListType
    {
        CheckList
    }

    public class RadTreeView : TreeView
    {
        public static readonly RoutedEvent CheckedEvent = EventManager.RegisterRoutedEvent("Checked", RoutingStrategy.Bubble,
            typeof(EventHandler<RadRoutedEventArgs>), typeof(RadTreeView));

        public static readonly RoutedEvent UncheckedEvent = EventManager.RegisterRoutedEvent("Unchecked", RoutingStrategy.Bubble,
            typeof(EventHandler<RadRoutedEventArgs>), typeof(RadTreeView));

        public static readonly DependencyProperty IsOptionElementsEnabledProperty = DependencyProperty.Register("IsOptionElementsEnabled",
            typeof(bool), typeof(RadTreeView), new PropertyMetadata(false));

        public static readonly DependencyProperty ItemsOptionListTypeProperty = DependencyProperty.Register("ItemsOptionListType",
            typeof(OptionListType), typeof(RadTreeView), new PropertyMetadata(OptionListType.CheckList));

        private bool m_expandAll;

        public event EventHandler<RadRoutedEventArgs> Checked
        {
            add { AddHandler(CheckedEvent, value); }
            remove { RemoveHandler(CheckedEvent, value); }
        }

        public event EventHandler<RadRoutedEventArgs> Unchecked
        {
            add { AddHandler(UncheckedEvent, value); }
            remove { RemoveHandler(UncheckedEvent, value); }
        }

        /// <summary>Shows a check box (CheckList) before every item.</summary>
        public bool IsOptionElementsEnabled
        {
            get { return (bool)GetValue(IsOptionElementsEnabledProperty); }
            set { SetValue(IsOptionElementsEnabledProperty, value); }
        }

        /// <summary>
        /// In this stub ItemsOptionListType is never read, so items always get a check box when
        /// option elements are on; Telerik's RadTreeView also offers an option list drawn as radio
        /// buttons.
        /// </summary>
        public OptionListType ItemsOptionListType
        {
            get { return (OptionListType)GetValue(ItemsOptionListTypeProperty); }
            set { SetValue(ItemsOptionListTypeProperty, value); }
        }

        /// <summary>
        /// The selected item; setting it selects the item's node when the node exists.
        /// </summary>
        public new object SelectedItem
        {
            get { return base.SelectedItem; }
            set
            {
                // Only an item whose node has already been generated, for example one not inside a
                // collapsed parent, gets selected here, and any other value is ignored; Telerik's
                // RadTreeView accepts a data item as its selection without a generated node.
                TreeViewItem node = Find(this, value);
                if (node != null)
                    node.IsSelected = true;
            }
        }

        /// <summary>
        /// Expands every node, also those whose nodes are made later (after a new ItemsSource).
        /// </summary>
        public void ExpandAll()
        {
            m_expandAll = true;
            Expand(this);
        }

        internal bool ExpandsAll
        {
            get { return m_expandAll; }
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadTreeViewItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RadTreeViewItem;
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            RadTreeViewItem node = element as RadTreeViewItem;
            if (node != null)
                node.Prepare(this);
        }

        private static void Expand(ItemsControl parent)
        {
            foreach (object item in parent.Items)
            {
                TreeViewItem node = parent.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
                if (node == null)
                    continue;
                node.IsExpanded = true;
                Expand(node);
            }
        }

        private static TreeViewItem Find(ItemsControl parent, object item)
        {
            TreeViewItem node = parent.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
            if (node != null)
                return node;
            foreach (object child in parent.Items)
            {
                TreeViewItem childNode = parent.ItemContainerGenerator.ContainerFromItem(child) as TreeViewItem;
                node = childNode == null ? null : Find(childNode, item);
                if (node != null)
                    return node;
            }
            return null;
        }
    }

    public class RadTreeViewItem : TreeViewItem
    {
        public static readonly DependencyProperty CheckStateProperty = DependencyProperty.Register("CheckState", typeof(ToggleState),
            typeof(RadTreeViewItem), new FrameworkPropertyMetadata(ToggleState.Off, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnCheckStateChanged));

        private static readonly IValueConverter m_toggleConverter = new ToggleStateConverter();
        private RadTreeView m_tree;

        public ToggleState CheckState
        {
            get { return (ToggleState)GetValue(CheckStateProperty); }
            set { SetValue(CheckStateProperty, value); }
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadTreeViewItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RadTreeViewItem;
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            RadTreeViewItem node = element as RadTreeViewItem;
            if (node != null && m_tree != null)
                node.Prepare(m_tree);
        }

        /// <summary>
        /// Takes over the tree's settings: expanded when the tree expands all, and a check box before
        /// the header when the tree shows option elements.
        /// </summary>
        internal void Prepare(RadTreeView tree)
        {
            m_tree = tree;
            if (tree.ExpandsAll)
                IsExpanded = true;
            if (!tree.IsOptionElementsEnabled)
                return;
            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            FrameworkElementFactory box = new FrameworkElementFactory(typeof(CheckBox));
            box.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
            box.SetValue(FrameworkElement.MarginProperty, new Thickness(0, 0, 4, 0));
            box.SetBinding(ToggleButton.IsCheckedProperty, new Binding("CheckState")
            {
                RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(RadTreeViewItem), 1),
                Mode = BindingMode.TwoWay,
                Converter = m_toggleConverter
            });
            panel.AppendChild(box);
            FrameworkElementFactory header = new FrameworkElementFactory(typeof(ContentPresenter));
            header.SetBinding(ContentPresenter.ContentProperty, new Binding());
            header.SetValue(ContentPresenter.ContentTemplateProperty, HeaderTemplate);
            panel.AppendChild(header);
            HeaderTemplate = new DataTemplate { VisualTree = panel };
        }

        private static void OnCheckStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadTreeViewItem node = (RadTreeViewItem)d;
            ToggleState state = (ToggleState)e.NewValue;
            if (state == ToggleState.On)
                node.RaiseEvent(new RadRoutedEventArgs(RadTreeView.CheckedEvent, node));
            else if (state == ToggleState.Off)
                node.RaiseEvent(new RadRoutedEventArgs(RadTreeView.UncheckedEvent, node));
        }

        /// <summary>ToggleState On/Off/Indeterminate as the check box's true/false/null.</summary>
        private sealed class ToggleStateConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                ToggleState state = value is ToggleState ? (ToggleState)value : ToggleState.Off;
                return state == ToggleState.Indeterminate ? (bool?)null : state == ToggleState.On;
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                bool? isChecked = value as bool?;
                return isChecked == null ? ToggleState.Indeterminate : isChecked.Value ? ToggleState.On : ToggleState.Off;
            }
        }
    }
}
