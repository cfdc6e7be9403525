/*
 * Keeps the plan view's graphics as one XML string and raises a change event when it is replaced.
 * The string is the whole state: binary serialization stores it under the key "Graphics", the XML
 * form returns it unchanged, and Equals compares it as text. GetPanelVertexes parses the string on
 * each call and collects the points of every element whose Shape is "Panel".
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml;
using System.IO;
using System.Globalization;
using System.Text;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Windows;
using SellaVia.Data;
using OBDETIA.Contracts;

namespace OBDETIA.Project
{
    [Serializable]
    class Graphic : NotifyPropertyChanged, IGraphic
    {
        /// <summary>
        /// Starts empty so GetPanelVertexes can return an empty list before any graphics are set.
        /// </summary>
        private string m_sGraphicString = string.Empty;

        public Graphic() { }

        public Graphic(string str)
        {
            GraphicString = str;
        }

        /// Serialization Constructor.
        protected Graphic(SerializationInfo info, StreamingContext context)
        {
            // The key must match the one written in GetObjectData.
            GraphicString = (string)info.GetValue("Graphics", typeof(string));
        }

        /// <summary>
        /// Xml string representing the graphics on the plan view canvas.
        /// </summary>
        public string GraphicString
        {
            get { return m_sGraphicString; }
            set
            {
                // A null field is turned into an empty string first, so the event for the next
                // change reports "" as the old value.
                if (m_sGraphicString == null) m_sGraphicString = "";
                if (value != m_sGraphicString)
                {
                    string oldValue = m_sGraphicString;
                    string newValue = value;
                    m_sGraphicString = newValue;
                    firePropertyChanged<string>("GraphicString", oldValue, newValue);
                }
            }
        }

        /// <summary>
        /// Parses the stored XML on each call and returns the points of all panels in document
        /// order as one list.
        /// </summary>
        public List<Point> GetPanelVertexes()
        {
            var panelVertexes = new List<Point>();
            // An empty string yields an empty list without parsing.
            if (m_sGraphicString == "") return panelVertexes;
            using (var sr = new StringReader(m_sGraphicString))
            {
                XmlReader xmlReader = XmlReader.Create(sr);
                XElement root = XElement.Load(xmlReader);

                // Expects a Graphics element directly under the root of the stored XML.
                XElement graphics = root.Element("Graphics");

                // Keeps children whose Shape text is "Panel" and takes their Points element; other
                // shapes are ignored.
                IEnumerable<XElement> panelNodes = graphics.Elements().Where(el => (string)el.Element("Shape") == "Panel").Select(el => el.Element("Points"));

                // No sign is allowed, so "-5" fails to parse and the coordinate becomes 0;
                // decimals use a point and thousands use commas, as in "1,250.5".
                var styles = NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands;
                var culture = CultureInfo.InvariantCulture;

                // Each child of a Points element is one vertex with X and Y children.
                foreach (var points in panelNodes.Elements())
                {
                    Double x;
                    // A failed parse leaves x at 0 without raising an error.
                    Double.TryParse(points.Element("X").Value, styles, culture, out x);
                    Double y;
                    Double.TryParse(points.Element("Y").Value, styles, culture, out y);

                    panelVertexes.Add(new Point(x, y));
                }
            }
            return panelVertexes;
        }

        #region ISerializable Member

        /// Custom serialization = Binary.
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only the string is stored, under the key the serialization constructor reads.
            info.AddValue("Graphics", GraphicString);
        }

        #endregion ISerializable Member

        #region IDataXMLValues Members

        /// XML graphic data.
        public string GetXMLValues()
        {
            StringBuilder xmlString = new StringBuilder();
            // Returned as stored, with no wrapping element.
            xmlString.Append(GraphicString);
            return xmlString.ToString();
        }

        /// XML graphic data.
        public void SetXMLValues(XmlNode xmlNode)
        {
            if (xmlNode == null) return;
            xmlNode = xmlNode.SelectSingleNode("Graphics");
            if (xmlNode == null) return;
            // The whole Graphics node, tags included, becomes the new string.
            GraphicString = xmlNode.OuterXml;
        }

        #endregion IDataXMLValues Members

        /*--------------------------------IGraphic Members-----------------------------*/
        public bool Equals(IGraphic obj)
        {
            // Compares the two strings exactly, so any difference in whitespace or attribute order
            // makes two graphics unequal.
            return (obj != null) && string.Equals(this.GetXMLValues(), ((IDataXMLValues)obj).GetXMLValues());
        }
        /*-------------------------------Private Members--------------------------------*/
        void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Re-raises a received change under the sender's property name.
            firePropertyChanged(e.PropertyName, e);
        }
    }
}
