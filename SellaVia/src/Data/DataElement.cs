using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml;

namespace SellaVia.Data
{
    /// <summary>
    /// An element of the data tree with a display name (Text) and its own XML values.
    /// </summary>
    [Serializable]
    public abstract class DataElement : IDataXMLValues
    {
        private string m_text = string.Empty;

        protected DataElement()
        {
        }

        /// <summary>
        /// The name shown for the element and by which it is found in its component.
        /// </summary>
        public string Text
        {
            get { return m_text; }
            set { m_text = value; }
        }

        /// <summary>
        /// An independent deep copy, made by a binary serialization round trip.
        /// </summary>
        public virtual object Clone()
        {
            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, this);
                stream.Position = 0;
                return formatter.Deserialize(stream);
            }
        }

        /// <summary>
        /// The element's values as an XML fragment; here only &lt;Text value="..."/&gt;.
        /// </summary>
        public virtual string GetXMLValues()
        {
            return XML.ValueString("Text", Text);
        }

        /// <summary>
        /// Reads the values GetXMLValues wrote from the children of the node; a missing Text keeps the current one.
        /// </summary>
        public virtual void SetXMLValues(XmlNode xmlNode)
        {
            if (xmlNode != null)
                Text = XML.GetAttributes(xmlNode.SelectSingleNode("Text"), "value", Text);
        }

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>
    /// An element that can stand in a <see cref="StructureComponent"/>.
    /// </summary>
    [Serializable]
    public abstract class StructureElement : DataElement
    {
    }

    /// <summary>
    /// A position: the element that holds the data being designed.
    /// </summary>
    [Serializable]
    public abstract class StructurePosition : StructureElement
    {
    }

    /// <summary>
    /// A group of positions and further components.
    /// </summary>
    [Serializable]
    public class StructureComponent : StructureElement
    {
        private readonly StructureCollection m_list = new StructureCollection();

        /// <summary>
        /// The template from which new positions are made.
        /// </summary>
        public static StructurePosition SpecificationForNewPosition { get; set; }

        public StructureCollection List
        {
            get { return m_list; }
        }
    }

    /// <summary>
    /// The project at the top of the tree: name (Text), lines of the construction project and project number.
    /// </summary>
    [Serializable]
    public class StructureProject : StructureElement, IStructureProject
    {
        public StructureProject()
        {
            BP = new[] { string.Empty };
            PrNr = string.Empty;
        }

        public string[] BP { get; set; }

        public string PrNr { get; set; }

        public override string GetXMLValues()
        {
            StringBuilder sb = new StringBuilder(base.GetXMLValues());
            sb.Append(XML.ValueString("PrNr", PrNr));
            foreach (string line in BP)
                sb.Append(XML.ValueString("BP", line));
            return sb.ToString();
        }

        public override void SetXMLValues(XmlNode xmlNode)
        {
            base.SetXMLValues(xmlNode);
            if (xmlNode == null)
                return;
            PrNr = XML.GetAttributes(xmlNode.SelectSingleNode("PrNr"), "value", PrNr);
            XmlNodeList lines = xmlNode.SelectNodes("BP");
            if (lines.Count > 0)
                BP = lines.Cast<XmlNode>().Select(line => XML.GetAttributes(line, "value", string.Empty)).ToArray();
        }
    }

    /// <summary>
    /// The elements of a component, in order.
    /// </summary>
    [Serializable]
    public class StructureCollection : Collection<StructureElement>
    {
        /// <summary>
        /// A new list holding the same elements, so it can be changed without changing this one.
        /// </summary>
        public StructureCollection Clone()
        {
            StructureCollection clone = new StructureCollection();
            foreach (StructureElement element in this)
                clone.Add(element);
            return clone;
        }
    }
}
