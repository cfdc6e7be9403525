using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SellaVia.Data.WPF
{
    /// <summary>
    /// The tree of a project's data: the project, its components and positions. Selecting a node
    /// selects its element in the data (a handler of the data may refuse, then the node of the data's
    /// selection is selected again); a selection made in the data selects its node. The tree is built
    /// again from the data when the data's selection changes and when the mouse comes over it.
    /// </summary>
    public class ProjectExplorer : UserControl
    {
        private readonly StructureData m_data;
        private readonly TreeView m_tree = new TreeView();
        private ICommand m_languageChangeCommand;
        private bool m_filling;
        private bool m_selecting;

        public ProjectExplorer(StructureData data)
        {
            m_data = data;
            Content = m_tree;
            m_tree.SelectedItemChanged += Tree_SelectedItemChanged;
            MouseEnter += (sender, e) => Fill();
            Loaded += (sender, e) =>
            {
                m_data.SelectedElementChanged += Data_SelectedElementChanged;
                Fill();
            };
            Unloaded += (sender, e) => m_data.SelectedElementChanged -= Data_SelectedElementChanged;
        }

        /// <summary>
        /// The command that switches the language; when it reports a change (CanExecuteChanged) the tree is built again.
        /// </summary>
        public ICommand LanguageChangeCommand
        {
            get { return m_languageChangeCommand; }
            set
            {
                if (m_languageChangeCommand != null)
                    m_languageChangeCommand.CanExecuteChanged -= LanguageChanged;
                m_languageChangeCommand = value;
                if (m_languageChangeCommand != null)
                    m_languageChangeCommand.CanExecuteChanged += LanguageChanged;
            }
        }

        private void LanguageChanged(object sender, EventArgs e)
        {
            Fill();
        }

        private void Data_SelectedElementChanged(object sender, EventArgs e)
        {
            if (!m_selecting)
                Fill();
        }

        private void Tree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            TreeViewItem node = e.NewValue as TreeViewItem;
            StructureElement element = node == null ? null : node.Tag as StructureElement;
            if (m_filling || element == null || ReferenceEquals(element, m_data.SelectedElement))
                return;
            m_selecting = true;
            bool selected = m_data.SelectElement(element);
            m_selecting = false;
            if (!selected)
                Dispatcher.BeginInvoke(new Action(Fill));
        }

        /// <summary>
        /// Builds the tree from the data and selects the node of the data's selected element.
        /// </summary>
        private void Fill()
        {
            if (m_filling || m_selecting)
                return;
            m_filling = true;
            try
            {
                m_tree.Items.Clear();
                StructureElement project = m_data.Project as StructureElement;
                TreeViewItem root = Node(project);
                AddChildren(root, m_data.RootComponent);
                m_tree.Items.Add(root);
                TreeViewItem selected = Find(root, m_data.SelectedElement);
                if (selected != null)
                    selected.IsSelected = true;
            }
            finally
            {
                m_filling = false;
            }
        }

        private static TreeViewItem Node(StructureElement element)
        {
            return new TreeViewItem { Header = element == null ? string.Empty : element.Text, Tag = element, IsExpanded = true };
        }

        private static void AddChildren(TreeViewItem node, StructureComponent component)
        {
            foreach (StructureElement element in component.List)
            {
                TreeViewItem child = Node(element);
                StructureComponent inner = element as StructureComponent;
                if (inner != null)
                    AddChildren(child, inner);
                node.Items.Add(child);
            }
        }

        private static TreeViewItem Find(TreeViewItem node, StructureElement element)
        {
            if (element == null)
                return null;
            if (ReferenceEquals(node.Tag, element))
                return node;
            foreach (TreeViewItem child in node.Items)
            {
                TreeViewItem found = Find(child, element);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
