using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Text;
using System.Xml;

namespace SellaVia.Data
{
    /// <summary>
    /// The data tree of one document: the project, its root component with positions and components,
    /// the selected element and the unsaved-changes flag. It loads and saves the project file and keeps a
    /// restoration file (crash recovery) while there are unsaved changes.
    /// File: &lt;StructureData extension=".."&gt;&lt;Project&gt;..&lt;/Project&gt;&lt;Component&gt;&lt;Text value=".."/&gt;
    /// &lt;Element type="full type name" text=".."&gt;element's XML values&lt;/Element&gt; &lt;Component&gt;..&lt;/Component&gt;
    /// &lt;/Component&gt;&lt;/StructureData&gt;.
    /// </summary>
    public abstract class StructureData
    {
        private const string RootName = "StructureData";
        private readonly Assembly m_dataAssembly;
        private readonly string m_name;
        private StructureProject m_project;
        private StructureComponent m_rootComponent;
        private StructureElement m_selectedElement;
        private bool m_changed;
        private string m_restorationFile;

        /// <param name="dataAssembly">the assembly whose element types (positions) the files name</param>
        /// <param name="name">the name of a new project</param>
        protected StructureData(Assembly dataAssembly, string name)
        {
            m_dataAssembly = dataAssembly;
            m_name = name ?? string.Empty;
            DefaultFileExtension = "xml";
            Clear();
            // A normal end removes the restoration file; after a crash it stays for the next start.
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => DeleteRestoration();
        }

        /// <summary>
        /// Raised before the selection changes, with a <see cref="HandledEventArgs"/>: Handled = true cancels it.
        /// </summary>
        public event EventHandler SelectedElementChanging;

        public event EventHandler SelectedElementChanged;

        /// <summary>
        /// Raised after SelectedElementChanged when the kind of selection (project, component, position) changes.
        /// </summary>
        public event EventHandler SelectedElementTypeChanged;

        public string DefaultFileExtension { get; protected set; }

        /// <summary>
        /// True while the tree has changes that are not saved; set on add and replace, cleared by
        /// Save, Load and Clear. While true, the tree is also kept in a restoration file.
        /// </summary>
        public bool Changed
        {
            get { return m_changed; }
            set
            {
                m_changed = value;
                if (value)
                    WriteRestoration();
                else
                    DeleteRestoration();
            }
        }

        public IStructureProject Project
        {
            get { return m_project; }
        }

        public StructureComponent RootComponent
        {
            get { return m_rootComponent; }
        }

        public StructureElement SelectedElement
        {
            get { return m_selectedElement; }
        }

        /// <summary>
        /// The restoration files other sessions left behind (full paths, newest first).
        /// </summary>
        public string[] RestorationFiles
        {
            get
            {
                string folder = RestorationFolder;
                if (!Directory.Exists(folder))
                    return new string[0];
                return new DirectoryInfo(folder).GetFiles(DefaultFileExtension + "_*.restore")
                    .Where(file => !string.Equals(file.FullName, m_restorationFile))
                    .OrderByDescending(file => file.LastWriteTimeUtc)
                    .Select(file => file.FullName).ToArray();
            }
        }

        private static string RestorationFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SellaVia", "Restoration"); }
        }

        /// <summary>
        /// Selects an element: SelectedElementChanging, and unless a handler cancels it,
        /// SelectedElementChanged and (if the kind changed) SelectedElementTypeChanged.
        /// Returns false when cancelled.
        /// </summary>
        public bool SelectElement(StructureElement element)
        {
            if (ReferenceEquals(element, m_selectedElement))
                return true;
            HandledEventArgs args = new HandledEventArgs();
            if (SelectedElementChanging != null)
                SelectedElementChanging(this, args);
            if (args.Handled)
                return false;
            bool typeChanged = Kind(element) != Kind(m_selectedElement);
            m_selectedElement = element;
            if (SelectedElementChanged != null)
                SelectedElementChanged(this, EventArgs.Empty);
            if (typeChanged && SelectedElementTypeChanged != null)
                SelectedElementTypeChanged(this, EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// Adds the element to the current component (the selected component, or the one holding the
        /// selected element, or the root) and selects it if asked.
        /// </summary>
        public StructureElement AddElement(StructureElement element, bool doSelect)
        {
            CurrentComponent.List.Add(element);
            Changed = true;
            if (doSelect)
                SelectElement(element);
            return element;
        }

        /// <summary>
        /// Puts the new element in the place of the old one (anywhere in the tree) and returns it; the
        /// selection moves to it silently. Null when the old element is not in the tree.
        /// </summary>
        public StructureElement ReplaceElement(StructureElement oldElement, StructureElement newElement)
        {
            StructureComponent parent = Parent(m_rootComponent, oldElement);
            if (parent == null)
                return null;
            parent.List[parent.List.IndexOf(oldElement)] = newElement;
            if (ReferenceEquals(m_selectedElement, oldElement))
                m_selectedElement = newElement;
            Changed = true;
            return newElement;
        }

        /// <summary>
        /// The element of the current component with this Text, or null.
        /// </summary>
        public StructureElement CurrentComponentContains(string text)
        {
            return CurrentComponent.List.FirstOrDefault(element => string.Equals(element.Text, text));
        }

        /// <summary>
        /// Starts an empty project; raises no selection events.
        /// </summary>
        public void Clear()
        {
            m_project = new StructureProject { Text = m_name };
            m_rootComponent = new StructureComponent();
            m_selectedElement = null;
            Changed = false;
        }

        /// <summary>
        /// Reads a project file and selects its first position (or the root component).
        /// </summary>
        public void Load(string fileName)
        {
            Read(fileName);
            Changed = false;
        }

        /// <summary>
        /// Reads a restoration file: the data counts as unsaved, is kept in this session's restoration
        /// file, and the file read is removed.
        /// </summary>
        public void LoadRestoration(string fileName)
        {
            Read(fileName);
            Changed = true;
            if (!string.Equals(Path.GetFullPath(fileName), m_restorationFile))
                File.Delete(fileName);
        }

        /// <summary>
        /// Writes the project file and clears Changed.
        /// </summary>
        public void Save(string fileName)
        {
            Write(fileName);
            Changed = false;
        }

        private StructureComponent CurrentComponent
        {
            get { return m_selectedElement as StructureComponent ?? Parent(m_rootComponent, m_selectedElement) ?? m_rootComponent; }
        }

        private static int Kind(StructureElement element)
        {
            return element is StructureProject ? 1 : element is StructureComponent ? 2 : element == null ? 0 : 3;
        }

        private static StructureComponent Parent(StructureComponent component, StructureElement element)
        {
            foreach (StructureElement child in component.List)
            {
                if (ReferenceEquals(child, element))
                    return component;
                StructureComponent inner = child as StructureComponent;
                StructureComponent parent = inner == null ? null : Parent(inner, element);
                if (parent != null)
                    return parent;
            }
            return null;
        }

        private static StructurePosition FirstPosition(StructureComponent component)
        {
            foreach (StructureElement child in component.List)
            {
                StructureComponent inner = child as StructureComponent;
                StructurePosition position = inner == null ? child as StructurePosition : FirstPosition(inner);
                if (position != null)
                    return position;
            }
            return null;
        }

        private void Read(string fileName)
        {
            XmlDocument document = new XmlDocument { PreserveWhitespace = true };
            document.Load(fileName);
            XmlElement root = document.DocumentElement;
            if (root == null || root.Name != RootName)
                throw new InvalidDataException(fileName + ": not a project file.");
            StructureProject project = new StructureProject { Text = m_name };
            project.SetXMLValues(root["Project"]);
            StructureComponent component = root["Component"] == null ? new StructureComponent() : ReadComponent(root["Component"]);
            m_project = project;
            m_rootComponent = component;
            m_selectedElement = null;
            SelectElement((StructureElement)FirstPosition(component) ?? component);
        }

        private StructureComponent ReadComponent(XmlElement node)
        {
            StructureComponent component = new StructureComponent();
            component.SetXMLValues(node);
            foreach (XmlElement child in node.ChildNodes.OfType<XmlElement>())
            {
                if (child.Name == "Component")
                    component.List.Add(ReadComponent(child));
                else if (child.Name == "Element")
                {
                    string typeName = child.GetAttribute("type");
                    Type type = (m_dataAssembly == null ? null : m_dataAssembly.GetType(typeName)) ?? Type.GetType(typeName);
                    if (type == null || !typeof(StructureElement).IsAssignableFrom(type))
                        throw new InvalidDataException("Unknown element type '" + typeName + "'.");
                    StructureElement element = (StructureElement)Activator.CreateInstance(type, true);
                    element.Text = child.GetAttribute("text");
                    element.SetXMLValues(child);
                    component.List.Add(element);
                }
            }
            return component;
        }

        private void Write(string fileName)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<" + RootName + " extension=\"" + SecurityElement.Escape(DefaultFileExtension) + "\">");
            sb.Append("<Project>" + m_project.GetXMLValues() + "</Project>");
            WriteComponent(sb, m_rootComponent);
            sb.Append("</" + RootName + ">");
            // Parsed before writing, so a broken fragment never overwrites the file.
            XmlDocument document = new XmlDocument { PreserveWhitespace = true };
            document.LoadXml(sb.ToString());
            document.InsertBefore(document.CreateXmlDeclaration("1.0", "utf-8", null), document.DocumentElement);
            document.Save(fileName);
        }

        private static void WriteComponent(StringBuilder sb, StructureComponent component)
        {
            sb.Append("<Component>" + component.GetXMLValues());
            foreach (StructureElement element in component.List)
            {
                if (element is StructureComponent)
                    WriteComponent(sb, (StructureComponent)element);
                else
                    sb.Append("<Element type=\"" + element.GetType().FullName + "\" text=\"" + SecurityElement.Escape(element.Text ?? string.Empty)
                        + "\">" + element.GetXMLValues() + "</Element>");
            }
            sb.Append("</Component>");
        }

        private void WriteRestoration()
        {
            try
            {
                if (m_restorationFile == null)
                    m_restorationFile = Path.Combine(RestorationFolder, DefaultFileExtension + "_" + Guid.NewGuid().ToString("N") + ".restore");
                Directory.CreateDirectory(RestorationFolder);
                Write(m_restorationFile);
            }
            catch (Exception e)
            {
                Trace.WriteLine("Restoration file not written: " + e.Message, "StructureData");
            }
        }

        private void DeleteRestoration()
        {
            try
            {
                if (m_restorationFile != null && File.Exists(m_restorationFile))
                    File.Delete(m_restorationFile);
            }
            catch (Exception e)
            {
                Trace.WriteLine("Restoration file not deleted: " + e.Message, "StructureData");
            }
        }
    }
}
