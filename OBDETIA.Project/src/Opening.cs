/*
 * Holds an opening's position, size, reference point, loads and wind-load flag, and stores them
 * two ways: binary serialization through GetObjectData and the protected constructor, and an XML
 * string through GetXMLValues and SetXMLValues. Each measurement object is subscribed to
 * OnPropertyChanged, so an edit inside it is re-raised by this object. The property setters move
 * that subscription when an object is replaced. Subclasses extend the XML through appendString,
 * whose text goes inside the Opening element, and read it back through xmlValues, which runs after
 * the base fields are read.
 */
using OBDETIA.Contracts;
using OBDETIA.Services;

using SellaVia;
using SellaVia.Data;
using SellaVia.Measurement;

using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

namespace OBDETIA.Project
{
    [Serializable]
    class Opening : NotifyPropertyChanged, IOpening, INotifyPropertyChanged, IDataXMLValues, ISerializable
    {
        #region 멤버필드	

        /// <summary>
        /// The four lengths are read and written in cm by the XML methods, and this class does not
        /// check their sign or range.
        /// </summary>
        private IMeasurementProperty<Linear> m_x = null; // x Position of pt          
        private IMeasurementProperty<Linear> m_y = null; // y Position of pt      
        private IMeasurementProperty<Linear> m_b = null; // width
        private IMeasurementProperty<Linear> m_h = null; // Height

        //시공기준점위치 (왼쪽아래, 오른쪽 아래, 중간 아래, 원점)
        private EBasePt m_refPt = EBasePt.가운데아래;

        //하중
        private IMeasurementProperty<Distributedload> m_specificweight; //비중 kN/m3
        /// <summary>
        /// The XML methods use the N unit for weight and the kN_m2 unit for specificweight, in both
        /// directions.
        /// </summary>
        private IMeasurementProperty<Pointload> m_weight; //작용하중 kN

        //풍하중 고려여부
        private bool m_bwindload;

        //ID
        private int m_id;
        #endregion


        #region 생성자
        /// <summary>
        /// Creates each measurement object and subscribes OnPropertyChanged to it, so any edit to a
        /// value inside one of them is reported by this object. refPt and bWindload are plain
        /// values and notify only through their own setters.
        /// </summary>
        public Opening()
        {
            m_x = new MeasurementProperty<SellaVia.Measurement.Linear>("x");
            m_y = new MeasurementProperty<SellaVia.Measurement.Linear>("y");
            m_b = new MeasurementProperty<SellaVia.Measurement.Linear>("b");
            m_h = new MeasurementProperty<SellaVia.Measurement.Linear>("h");
            m_refPt = EBasePt.가운데아래;
            m_specificweight = new MeasurementProperty<Distributedload>("specificweight");
            m_weight = new MeasurementProperty<Pointload>("weight");
            m_bwindload = false;
            m_x.PropertyChanged += OnPropertyChanged;
            m_y.PropertyChanged += OnPropertyChanged;
            m_b.PropertyChanged += OnPropertyChanged;
            m_h.PropertyChanged += OnPropertyChanged;
            m_specificweight.PropertyChanged += OnPropertyChanged;
            m_weight.PropertyChanged += OnPropertyChanged;
        }

        /// <summary>
        /// Restores the fields from the keys that GetObjectData writes, so the key strings must
        /// stay identical in both places. ID has no key, so a restored instance has ID 0.
        /// </summary>
        protected Opening(SerializationInfo info, StreamingContext context)

        {

            m_x = (IMeasurementProperty<Linear>)info.GetValue("x", typeof(IMeasurementProperty<Linear>));
            m_y = (IMeasurementProperty<Linear>)info.GetValue("y", typeof(IMeasurementProperty<Linear>));
            m_b = (IMeasurementProperty<Linear>)info.GetValue("b", typeof(IMeasurementProperty<Linear>));
            m_h = (IMeasurementProperty<Linear>)info.GetValue("h", typeof(IMeasurementProperty<Linear>));
            m_refPt = (EBasePt)info.GetValue("refPt", typeof(EBasePt));
            m_weight = (IMeasurementProperty<Pointload>)info.GetValue("weight", typeof(IMeasurementProperty<Pointload>));
            m_specificweight = (IMeasurementProperty<Distributedload>)info.GetValue("specificweight", typeof(IMeasurementProperty<Distributedload>));
            m_bwindload = (bool)info.GetValue("bWindload", typeof(bool));


        }

        #endregion


        #region 프로퍼티
        /// <summary>
        /// All measurement properties share this setter pattern. The comparison is by reference, so
        /// assigning the same instance does nothing, while a different instance holding equal
        /// numbers still counts as a change. The handler is moved from the old object to the new
        /// one before the event fires, so later edits to the old object are no longer forwarded.
        /// Null is accepted, and the null checks skip the handler step.
        /// </summary>
        public IMeasurementProperty<Linear> x

        {
            get { return m_x; }
            set

            {
                if (value != this.x)
                {
                    IMeasurementProperty<Linear> oldValue = this.x;
                    IMeasurementProperty<Linear> newValue = value;

                    if (this.x != null)
                        this.x.PropertyChanged -= OnPropertyChanged;

                    m_x = newValue;

                    if (this.x != null)
                        this.x.PropertyChanged += OnPropertyChanged;

                    firePropertyChanged("x", oldValue, newValue);
                }

            }

        }

        public IMeasurementProperty<Linear> y

        {
            get { return m_y; }
            set

            {
                if (value != this.y)
                {
                    IMeasurementProperty<Linear> oldValue = this.y;
                    IMeasurementProperty<Linear> newValue = value;

                    if (this.y != null)
                        this.y.PropertyChanged -= OnPropertyChanged;

                    m_y = newValue;

                    if (this.y != null)
                        this.y.PropertyChanged += OnPropertyChanged;

                    firePropertyChanged("y", oldValue, newValue);
                }



            }

        }

        public IMeasurementProperty<Linear> b

        {
            get { return m_b; }
            set

            {
                if (value != this.b)
                {
                    IMeasurementProperty<Linear> oldValue = this.b;
                    IMeasurementProperty<Linear> newValue = value;

                    if (this.b != null)
                        this.b.PropertyChanged -= OnPropertyChanged;

                    m_b = newValue;

                    if (this.b != null)
                        this.b.PropertyChanged += OnPropertyChanged;

                    firePropertyChanged("b", oldValue, newValue);
                }

            }

        }

        public IMeasurementProperty<Linear> h

        {
            get { return m_h; }
            set
            {
                if (value != this.h)
                {
                    IMeasurementProperty<Linear> oldValue = this.h;
                    IMeasurementProperty<Linear> newValue = value;

                    if (this.h != null)
                        this.h.PropertyChanged -= OnPropertyChanged;

                    m_h = newValue;

                    if (this.h != null)
                        this.h.PropertyChanged += OnPropertyChanged;

                    firePropertyChanged("h", oldValue, newValue);
                }

            }

        }


        /// <summary>
        /// refPt has no inner events, so this setter is its only notification. SetXMLValues assigns
        /// the field directly and raises nothing for it.
        /// </summary>
        public EBasePt refPt

        {
            get { return m_refPt; }
            set
            {
                if (value != this.refPt)
                {
                    var oldValue = this.refPt;
                    var newValue = value;
                    m_refPt = newValue;

                    firePropertyChanged("refPt", oldValue, newValue);
                }
            }

        }

        public bool bWindload
        {
            get { return m_bwindload; }
            set
            {
                if (value != this.bWindload)
                {
                    var oldValue = this.bWindload;
                    var newValue = value;
                    m_bwindload = newValue;

                    firePropertyChanged("bWindload", oldValue, newValue);
                }
            }
        }

        public IMeasurementProperty<Pointload> weight

        {
            get { return m_weight; }

            set
            {
                if (value != this.weight)
                {
                    IMeasurementProperty<Pointload> oldvalue = this.weight;
                    IMeasurementProperty<Pointload> newvalue = value;

                    if (this.weight != null)
                        this.weight.PropertyChanged -= OnPropertyChanged;

                    m_weight = newvalue;

                    if (this.weight != null)
                        this.weight.PropertyChanged += OnPropertyChanged;


                    firePropertyChanged("weight", oldvalue, newvalue);


                }

            }
        }

        public IMeasurementProperty<Distributedload> specificweight

        {
            get { return m_specificweight; }

            set
            {
                if (value != this.specificweight)
                {
                    IMeasurementProperty<Distributedload> oldvalue = this.specificweight;
                    IMeasurementProperty<Distributedload> newvalue = value;

                    if (this.specificweight != null)
                        this.specificweight.PropertyChanged -= OnPropertyChanged;

                    m_specificweight = newvalue;

                    if (this.specificweight != null)
                        this.specificweight.PropertyChanged += OnPropertyChanged;


                    firePropertyChanged("specificweight", oldvalue, newvalue);
                }

            }
        }

        /// <summary>
        /// ID raises no change event and is left out of serialization, the XML output and Equals.
        /// </summary>
        public int ID
        {
            get { return m_id; }
            set { m_id = value; }
        }



        #endregion





        #region 메소드
        /// <summary>
        /// SetType records the runtime type, so a subclass is restored as itself and needs its own
        /// protected constructor that takes SerializationInfo and StreamingContext.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)

        {
            info.SetType(this.GetType());
            info.AddValue("x", this.x);
            info.AddValue("y", this.y);
            info.AddValue("b", this.b);
            info.AddValue("h", this.h);
            info.AddValue("refPt", this.refPt);
            info.AddValue("weight", this.weight);
            info.AddValue("specificweight", this.specificweight);
            info.AddValue("bWindload", this.bWindload);


        }



        /// <summary>
        /// Builds one flat Opening element with one child per value. Numbers are formatted as 0.##,
        /// so 12.3456 cm is written as 12.35 and 3.0 as 3. Subclass text from appendString lands
        /// just before the closing tag, inside the element that SetXMLValues reads.
        /// </summary>
        public virtual string GetXMLValues()
        {

            StringBuilder str = new StringBuilder();
            str.Append(@"<Opening>");
            str.Append(XML.ValueString("x", m_x[Linear.cm].ToString("0.##")));
            str.Append(XML.ValueString("y", m_y[Linear.cm].ToString("0.##")));
            str.Append(XML.ValueString("b", m_b[Linear.cm].ToString("0.##")));
            str.Append(XML.ValueString("h", m_h[Linear.cm].ToString("0.##")));
            str.Append(XML.ValueString("refPt", m_refPt.ToString()));
            str.Append(XML.ValueString("weight", m_weight[Pointload.N].ToString("0.##")));
            str.Append(XML.ValueString("specificweight", m_specificweight[Distributedload.kN_m2].ToString("0.##")));
            str.Append(XML.ValueString("bWindload", m_bwindload.ToString()));

            str.Append(appendString());
            str.Append(@"</Opening>");
            return str.ToString();
        }



        /// <summary>
        /// Returns without doing anything unless the node is named Opening, which is the root that
        /// GetXMLValues writes. Children are found by name with SelectSingleNode, and each read is
        /// given a default: 0.0, false, or 가운데아래 for refPt. xmlValues runs last, so a subclass sees
        /// the base values already set.
        /// </summary>
        public virtual void SetXMLValues(XmlNode xmlNode)
        {
            if (xmlNode == null) return;

            if (xmlNode.Name != "Opening") return;

            // This writes through the indexers of the existing measurement objects and does not
            // assign them. Subscriptions made by the constructor and the setters stay attached.
            m_x[Linear.cm] = XML.GetAttributes(xmlNode.SelectSingleNode("x"), "value", 0.0);
            m_y[Linear.cm] = XML.GetAttributes(xmlNode.SelectSingleNode("y"), "value", 0.0);
            m_b[Linear.cm] = XML.GetAttributes(xmlNode.SelectSingleNode("b"), "value", 0.0);
            m_h[Linear.cm] = XML.GetAttributes(xmlNode.SelectSingleNode("h"), "value", 0.0);
            // refPt and bWindload go straight to their fields, so no change event is raised for
            // these two during loading.
            m_refPt = XML.ParseEnum(xmlNode.SelectSingleNode("refPt"), "value", EBasePt.가운데아래);
            m_weight[Pointload.N] = XML.GetAttributes(xmlNode.SelectSingleNode("weight"), "value", 0.0);
            m_specificweight[Distributedload.kN_m2] = XML.GetAttributes(xmlNode.SelectSingleNode("specificweight"), "value", 0.0);
            m_bwindload = XML.GetAttributes(xmlNode.SelectSingleNode("bWindload"), "value", false);

            xmlValues(xmlNode);
        }




        /// <summary>
        /// Two openings are equal when their XML text matches, so the comparison follows the 0.##
        /// rounding. An x of 10.001 cm and one of 10.004 cm both print as 10 and compare equal. ID
        /// is not compared, but any appendString content is.
        /// </summary>
        public bool Equals(IOpening obj)
        {
            if (obj == null) return false;

            return string.Equals(this.GetXMLValues(), obj.GetXMLValues());


        }



        /// <summary>
        /// Hook for subclasses. The returned text is inserted inside the Opening element before its
        /// closing tag and is paired with xmlValues for reading it back.
        /// </summary>
        protected virtual string appendString()
        {
            return string.Empty;
        }


        /// <summary>
        /// Hook called at the end of SetXMLValues with the same Opening node.
        /// </summary>
        protected virtual void xmlValues(XmlNode xmlNode)
        {

        }

        /// <summary>
        /// Re-raises a contained measurement's event with the property name that object reported,
        /// passing its event arguments on. Listeners therefore see the inner object's name, not the
        /// name of the property on this class.
        /// </summary>
        protected void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.firePropertyChanged(e.PropertyName, e);
        }
        #endregion




    }
}
