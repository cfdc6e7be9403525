/*
 * Holds the hull's main dimensions, gravity coordinates and area as unit-aware measurement
 * objects, plus two raw XML strings for canvas and element plan data. Each measurement property's
 * setter moves this instance's change handler from the old object to the new one, so an edit made
 * inside a measurement object is re-raised as this instance's own change event. The same state is
 * written and read two ways: binary serialization carries every field, while the XML form carries
 * only the measurements, in centimetres. Equals compares the XML forms, so two instances that
 * differ only in their canvas or plan strings count as equal.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml;

using SellaVia.Data;
using static SellaVia.XML;

using OBDETIA.Contracts;
using SellaVia.Measurement;

namespace OBDETIA.Project
{
    [Serializable]
    class Geometry : NotifyPropertyChanged, IGeometry
#pragma warning restore 1591
    {
        /// <summary>
        /// Stored as given and carried through binary serialization, but GetXMLValues leaves them
        /// out.
        /// </summary>
        private string m_xcanvas, m_xelementplan;
        // Surface Boat Design Variables
        private IMeasurementProperty<Linear> m_sb_l = null;
        private IMeasurementProperty<Linear> m_sb_h = null;
        private IMeasurementProperty<Linear> m_sb_f = null;
        private IMeasurementProperty<Linear> m_sb_b = null;
        private IMeasurementProperty<Linear> m_sb_c = null;
        /// <summary>
        /// The default constructor creates the gravity objects without giving them a value, while
        /// SetXMLValues passes 0 as their default.
        /// </summary>
        private IMeasurementProperty<Linear> m_gravityX = null;
        private IMeasurementProperty<Linear> m_gravityY = null;
        private IMeasurementProperty<Linear> m_gravityZ = null;

        /// <summary>
        /// Area is kept as a value of its own; only the default constructor derives it from length
        /// and height, and later changes to either do not update it.
        /// </summary>
        private IMeasurementProperty<Surface> m_area = null;
#pragma warning disable 1591

        public Geometry()
        {
            // Assigning through the properties rather than the fields makes each setter subscribe
            // to the new object's change events.
            sb_l = new MeasurementProperty<Linear>("sb_l");
            sb_h = new MeasurementProperty<Linear>("sb_h");
            sb_f = new MeasurementProperty<Linear>("sb_f");
            sb_b = new MeasurementProperty<Linear>("sb_b");
            sb_c = new MeasurementProperty<Linear>("sb_c");
            gravityX = new MeasurementProperty<Linear>("gravityX");
            gravityY = new MeasurementProperty<Linear>("gravityY");
            gravityZ = new MeasurementProperty<Linear>("gravityZ");
            area = new MeasurementProperty<Surface>("area");

            // Starting sizes in centimetres; SetXMLValues passes the same five numbers as its
            // defaults.
            sb_c[Linear.cm] = 3.5;
            sb_l[Linear.cm] = 400;
            sb_h[Linear.cm] = 200;
            sb_b[Linear.cm] = 12;
            sb_f[Linear.cm] = 14;
            // Worked example: 400 cm × 200 cm gives an area of 80000 cm².
            area[Surface.cm2] = sb_l[Linear.cm] * sb_h[Linear.cm];
        }

        /// Serialization Constructor.
        protected Geometry(SerializationInfo info, StreamingContext context)
        {
            // The keys must match those written in GetObjectData. Assigning through the setters
            // again attaches the change handlers, which a binary round trip does not restore by
            // itself.
            sb_l = (IMeasurementProperty<Linear>)info.GetValue("sb_l", typeof(IMeasurementProperty<Linear>));
            sb_h = (IMeasurementProperty<Linear>)info.GetValue("sb_h", typeof(IMeasurementProperty<Linear>));
            sb_f = (IMeasurementProperty<Linear>)info.GetValue("sb_f", typeof(IMeasurementProperty<Linear>));
            sb_b = (IMeasurementProperty<Linear>)info.GetValue("sb_b", typeof(IMeasurementProperty<Linear>));
            sb_c = (IMeasurementProperty<Linear>)info.GetValue("sb_c", typeof(IMeasurementProperty<Linear>));
            gravityX = (IMeasurementProperty<Linear>)info.GetValue("gravityX", typeof(IMeasurementProperty<Linear>));
            gravityY = (IMeasurementProperty<Linear>)info.GetValue("gravityY", typeof(IMeasurementProperty<Linear>));
            gravityZ = (IMeasurementProperty<Linear>)info.GetValue("gravityZ", typeof(IMeasurementProperty<Linear>));
            area = (IMeasurementProperty<Surface>)info.GetValue("area", typeof(IMeasurementProperty<Surface>));

            // The strings are read after the measurements and raise their own change events on
            // assignment.
            XCanvas = info.GetString("XCanvas");
            XElementPlan = info.GetString("XElementPlan");
        }
        
        #region IGeometry items
    
        public IMeasurementProperty<Linear> sb_l
        {
            get
            {
                return m_sb_l;
            }

            set
            {
                // Comparison is by reference, so assigning the object already held does nothing
                // and raises no event.
                if (value != m_sb_l)
                {
                    IMeasurementProperty<Linear> oldValue = m_sb_l;
                    IMeasurementProperty<Linear> newValue = value;
                    // The getter still returns the old field here, so the handler is removed from
                    // the outgoing object; without this, edits to a replaced object would keep
                    // reaching this instance.
                    if (sb_l != null) sb_l.PropertyChanged -= OnPropertyChanged;
                    m_sb_l = newValue;
                    // The field now holds the new value, so the same null-checked getter
                    // subscribes to the incoming object; assigning null leaves nothing subscribed.
                    if (sb_l != null) sb_l.PropertyChanged += OnPropertyChanged;
                    // Listeners receive both objects, so they can tell a replaced measurement
                    // apart from an edit inside one, which arrives through OnPropertyChanged.
                    firePropertyChanged("sb_l", oldValue, newValue);
                }
            }
        }

        public IMeasurementProperty<Linear> sb_h
        {
            get
            {
                return m_sb_h;
            }

            set
            {
                if (value != m_sb_h)
                {
                    IMeasurementProperty<Linear> oldValue = m_sb_h;
                    IMeasurementProperty<Linear> newValue = value;
                    if (sb_h != null) sb_h.PropertyChanged -= OnPropertyChanged;
                    m_sb_h = newValue;
                    if (sb_h != null) sb_h.PropertyChanged += OnPropertyChanged;
                    firePropertyChanged("sb_h", oldValue, newValue);
                }
            }
        }

        public IMeasurementProperty<Linear> sb_f
        {
            get
            {
                return m_sb_f;
            }

            set
            {
                if (value != m_sb_f)
                {
                    IMeasurementProperty<Linear> oldValue = m_sb_f;
                    IMeasurementProperty<Linear> newValue = value;
                    if (sb_f != null) sb_f.PropertyChanged -= OnPropertyChanged;
                    m_sb_f = newValue;
                    if (sb_f != null) sb_f.PropertyChanged += OnPropertyChanged;
                    firePropertyChanged("sb_f", oldValue, newValue);
                }
            }
        }

        public IMeasurementProperty<Linear> sb_b
        {
            get
            {
                return m_sb_b;
            }

            set
            {
                if (value != m_sb_b)
                {
                    IMeasurementProperty<Linear> oldValue = m_sb_b;
                    IMeasurementProperty<Linear> newValue = value;
                    if (sb_b != null) sb_b.PropertyChanged -= OnPropertyChanged;
                    m_sb_b = newValue;
                    if (sb_b != null) sb_b.PropertyChanged += OnPropertyChanged;
                    firePropertyChanged("sb_b", oldValue, newValue);
                }
            }
        }

        public IMeasurementProperty<Linear> sb_c
        {
            get
            {
                return m_sb_c;
            }

            set
            {
                if (value != m_sb_c)
                {
                    IMeasurementProperty<Linear> oldValue = m_sb_c;
                    IMeasurementProperty<Linear> newValue = value;
                    if (sb_c != null) sb_c.PropertyChanged -= OnPropertyChanged;
                    m_sb_c = newValue;
                    if (sb_c != null) sb_c.PropertyChanged += OnPropertyChanged;
                    // This property announces a replacement under the name "ComponentThickness",
                    // not "sb_c", so a listener filtering by name must use that string.
                    firePropertyChanged("ComponentThickness", oldValue, newValue);
                }
            }
        }
        public IMeasurementProperty<Linear> gravityX
        {
            get
            {
                return m_gravityX;
            }

            set
            {
                if (value != m_gravityX)
                {
                    IMeasurementProperty<Linear> oldValue = m_gravityX;
                    IMeasurementProperty<Linear> newValue = value;
                    if (gravityX != null) gravityX.PropertyChanged -= OnPropertyChanged;
                    m_gravityX = newValue;
                    if (gravityX != null) gravityX.PropertyChanged += OnPropertyChanged;
                    firePropertyChanged("gravityX", oldValue, newValue);
                }
            }
        }
        public IMeasurementProperty<Linear> gravityY
        {
            get
            {
                return m_gravityY;
            }

            set
            {
                if (value != m_gravityY)
                {
                    IMeasurementProperty<Linear> oldValue = m_gravityY;
                    IMeasurementProperty<Linear> newValue = value;
                    if (gravityY != null) gravityY.PropertyChanged -= OnPropertyChanged;
                    m_gravityY = newValue;
                    if (gravityY != null) gravityY.PropertyChanged += OnPropertyChanged;
                    firePropertyChanged("gravityY", oldValue, newValue);
                }
            }
        }
        public IMeasurementProperty<Linear> gravityZ
        {
            get
            {
                return m_gravityZ;
            }

            set
            {
                if (value != m_gravityZ)
                {
                    IMeasurementProperty<Linear> oldValue = m_gravityZ;
                    IMeasurementProperty<Linear> newValue = value;
                    if (gravityZ != null) gravityZ.PropertyChanged -= OnPropertyChanged;
                    m_gravityZ = newValue;
                    if (gravityZ != null) gravityZ.PropertyChanged += OnPropertyChanged;
                    firePropertyChanged("gravityZ", oldValue, newValue);
                }
            }
        }
        public IMeasurementProperty<Surface> area
        {
            get
            {
                return m_area;
            }

            set
            {
                if (value != m_area)
                {
                    IMeasurementProperty<Surface> oldValue = m_area;
                    IMeasurementProperty<Surface> newValue = value;
                    if (area != null) area.PropertyChanged -= OnPropertyChanged;
                    m_area = newValue;
                    if (area != null) area.PropertyChanged += OnPropertyChanged;
                    firePropertyChanged("area", oldValue, newValue);
                }
            }
        }

        /// <summary>
        /// XC Canvas Data.
        /// </summary>
        public string XCanvas
        {
            get
            {
                return m_xcanvas;
            }

            set
            {
                // Strings compare by value, so assigning equal text raises no event.
                if (value != m_xcanvas)
                {
                    string oldValue = m_xcanvas;
                    m_xcanvas = value;

                    firePropertyChanged("XCanvas", oldValue, value);
                }
            }
        }

        /// <summary>
        /// XC Element plan data.
        /// </summary>
        public string XElementPlan
        {
            get
            {
                return m_xelementplan;
            }

            set
            {
                if (value != m_xelementplan)
                {
                    string oldValue = m_xelementplan;
                    m_xelementplan = value;

                    firePropertyChanged("XElementPlan", oldValue, value);
                }
            }
        }
        #endregion

        #region ISerializable Member

        /// Custom serialization = Binary.
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Deserialization then builds the runtime type of this instance, so any subclass must
            // also provide the protected serialization constructor.
            info.SetType(this.GetType());
            info.AddValue("sb_l", sb_l);
            info.AddValue("sb_h", sb_h);
            info.AddValue("sb_f", sb_f);
            info.AddValue("sb_b", sb_b);
            info.AddValue("sb_c", sb_c);
            info.AddValue("gravityX", gravityX);
            info.AddValue("gravityY", gravityY);
            info.AddValue("gravityZ", gravityZ);
            info.AddValue("area", area);
            // The two XML strings go only into the binary form.
            info.AddValue("XCanvas", XCanvas);
            info.AddValue("XElementPlan", XElementPlan);
        }

        #endregion ISerializable Member
        #region IDataXMLValues Members

        /// XML Geometry data.
        public string GetXMLValues()
        {
            // Builds a flat fragment with a Geometry element that holds one child per measurement,
            // in fixed order; Equals depends on this order.
            System.Text.StringBuilder xmlString = new System.Text.StringBuilder();

            xmlString.Append("<Geometry>");
            // Values are written in centimetres with at most two decimals, e.g. 3.5 gives "3.5",
            // 400 gives "400" and 3.456 gives "3.46".
            xmlString.Append(ValueString("sb_l", m_sb_l[Linear.cm].ToString("0.##")));
            xmlString.Append(ValueString("sb_h", m_sb_h[Linear.cm].ToString("0.##")));
            xmlString.Append(ValueString("sb_f", m_sb_f[Linear.cm].ToString("0.##")));
            xmlString.Append(ValueString("sb_b", m_sb_b[Linear.cm].ToString("0.##")));
            xmlString.Append(ValueString("sb_c", m_sb_c[Linear.cm].ToString("0.##")));
            xmlString.Append(ValueString("gravityX", m_gravityX[Linear.cm].ToString("0.##")));
            xmlString.Append(ValueString("gravityY", m_gravityY[Linear.cm].ToString("0.##")));
            xmlString.Append(ValueString("gravityZ", m_gravityZ[Linear.cm].ToString("0.##")));
            // Area is written in square centimetres, e.g. the default 80000.
            xmlString.Append(ValueString("area", m_area[Surface.cm2].ToString("0.##")));
            xmlString.Append("</Geometry>");

            return xmlString.ToString();
        }

        /// XML Geometry data.
        public void SetXMLValues(XmlNode xmlNode)
        {
            // A missing node or a missing Geometry child leaves every current value untouched.
            if (xmlNode == null) return;
            xmlNode = xmlNode.SelectSingleNode("Geometry");
            if (xmlNode == null) return;
            // Values are written into the existing measurement objects rather than replacing them,
            // so the subscriptions made by the setters stay in place and no setter event fires;
            // these objects must already exist, which both constructors ensure.
            m_sb_l[Linear.cm] = GetAttributes(xmlNode.SelectSingleNode("sb_l"), "value", 400d);
            m_sb_h[Linear.cm] = GetAttributes(xmlNode.SelectSingleNode("sb_h"), "value", 200d);
            m_sb_f[Linear.cm] = GetAttributes(xmlNode.SelectSingleNode("sb_f"), "value", 14d);
            m_sb_b[Linear.cm] = GetAttributes(xmlNode.SelectSingleNode("sb_b"), "value", 12d);
            m_sb_c[Linear.cm] = GetAttributes(xmlNode.SelectSingleNode("sb_c"), "value", 3.5);
            m_gravityX[Linear.cm] = GetAttributes(xmlNode.SelectSingleNode("gravityX"), "value", 0d);
            m_gravityY[Linear.cm] = GetAttributes(xmlNode.SelectSingleNode("gravityY"), "value", 0d);
            m_gravityZ[Linear.cm] = GetAttributes(xmlNode.SelectSingleNode("gravityZ"), "value", 0d);
            // Area is read as stored, not recomputed from sb_l and sb_h.
            m_area[Surface.cm2] = GetAttributes(xmlNode.SelectSingleNode("area"), "value", 0d);
        }

        #endregion IDataXMLValues Members
        public bool Equals(IGeometry obj)
        {
            // The argument is cast to IDataXMLValues, so an IGeometry that does not implement it
            // throws InvalidCastException instead of returning false.
            return (obj != null) && string.Equals(this.GetXMLValues(), ((IDataXMLValues)obj).GetXMLValues());
        }

        /*--------------------------------Methods--------------------------------------*/
        #region Private members

        void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Re-raises a measurement object's own change under the name that object reported.
            firePropertyChanged(e.PropertyName, e);
        }
        #endregion
    }
}
