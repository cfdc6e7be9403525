// Stand-in for Telerik UI for WPF docking: the split containers are docked in a DockPanel and the
// document host fills the rest; pane groups are tab controls of panes. SaveLayout writes each named
// pane's hidden and selected state as XML, and LoadLayout applies such XML again.
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Xml;
using Telerik.Windows.Controls.Docking;

namespace Telerik.Windows.Controls.Docking
{
    public enum DockState
    {
        DockedLeft
    }
}

namespace Telerik.Windows.Controls
{
    public class RadDocking : DockPanel
    {
        private UIElement m_documentHost;

        /// <summary>The element that fills the space the docked containers leave.</summary>
        public object DocumentHost
        {
            get { return m_documentHost; }
            set
            {
                if (m_documentHost != null)
                    Children.Remove(m_documentHost);
                m_documentHost = value as UIElement;
                if (m_documentHost != null)
                    Children.Add(m_documentHost);
            }
        }

        /// <summary>
        /// Writes &lt;Layout&gt;&lt;Pane Name=".." IsHidden=".." IsSelected=".."/&gt;..&lt;/Layout&gt;; the stream stays open.
        /// </summary>
        public void SaveLayout(Stream destination)
        {
            XmlWriterSettings settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), CloseOutput = false };
            using (XmlWriter writer = XmlWriter.Create(destination, settings))
            {
                writer.WriteStartElement("Layout");
                foreach (RadPane pane in Panes(this))
                {
                    if (string.IsNullOrEmpty(pane.Name))
                        continue;
                    writer.WriteStartElement("Pane");
                    writer.WriteAttributeString("Name", pane.Name);
                    writer.WriteAttributeString("IsHidden", XmlConvert.ToString(pane.IsHidden));
                    writer.WriteAttributeString("IsSelected", XmlConvert.ToString(pane.IsSelected));
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Applies a layout SaveLayout wrote: panes are found by name; panes the layout does not name stay as they are.
        /// </summary>
        public void LoadLayout(Stream source)
        {
            XmlDocument layout = new XmlDocument();
            layout.Load(source);
            Dictionary<string, RadPane> panes = new Dictionary<string, RadPane>();
            foreach (RadPane pane in Panes(this))
                if (!string.IsNullOrEmpty(pane.Name))
                    panes[pane.Name] = pane;
            foreach (XmlElement element in layout.SelectNodes("/Layout/Pane"))
            {
                RadPane pane;
                if (!panes.TryGetValue(element.GetAttribute("Name"), out pane))
                    continue;
                pane.IsHidden = XmlConvert.ToBoolean(element.GetAttribute("IsHidden"));
                pane.IsSelected = XmlConvert.ToBoolean(element.GetAttribute("IsSelected"));
            }
        }

        private static IEnumerable<RadPane> Panes(DependencyObject parent)
        {
            foreach (object child in LogicalTreeHelper.GetChildren(parent))
            {
                if (child is RadPane)
                    yield return (RadPane)child;
                DependencyObject element = child as DependencyObject;
                if (element != null)
                    foreach (RadPane pane in Panes(element))
                        yield return pane;
            }
        }
    }

    /// <summary>Pane groups side by side (Horizontal) or one above the other (Vertical), sharing the space evenly.</summary>
    public class RadSplitContainer : ItemsControl
    {
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register("Orientation", typeof(Orientation),
            typeof(RadSplitContainer), new PropertyMetadata(Orientation.Horizontal, (d, e) => ((RadSplitContainer)d).SetPanel()));

        public static readonly DependencyProperty InitialPositionProperty = DependencyProperty.Register("InitialPosition", typeof(DockState),
            typeof(RadSplitContainer), new PropertyMetadata(DockState.DockedLeft, (d, e) => DockPanel.SetDock((UIElement)d, Dock.Left)));

        public RadSplitContainer()
        {
            SetPanel();
        }

        public Orientation Orientation
        {
            get { return (Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        public DockState InitialPosition
        {
            get { return (DockState)GetValue(InitialPositionProperty); }
            set { SetValue(InitialPositionProperty, value); }
        }

        private void SetPanel()
        {
            FrameworkElementFactory grid = new FrameworkElementFactory(typeof(UniformGrid));
            grid.SetValue(Orientation == Orientation.Horizontal ? UniformGrid.RowsProperty : UniformGrid.ColumnsProperty, 1);
            ItemsPanel = new ItemsPanelTemplate(grid);
        }
    }

    public class RadPaneGroup : TabControl
    {
    }

    /// <summary>A pane: a tab of its group that can be hidden.</summary>
    public class RadPane : TabItem
    {
        public static readonly DependencyProperty IsHiddenProperty = DependencyProperty.Register("IsHidden", typeof(bool), typeof(RadPane),
            new PropertyMetadata(false, (d, e) => ((RadPane)d).Visibility = (bool)e.NewValue ? Visibility.Collapsed : Visibility.Visible));

        public bool IsHidden
        {
            get { return (bool)GetValue(IsHiddenProperty); }
            set { SetValue(IsHiddenProperty, value); }
        }
    }
}
