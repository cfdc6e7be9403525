/*
 * Holds a strengthening block's position, size, depth, reference point and side, unit weight and
 * load. It stores them two ways: binary serialization through GetObjectData and the protected
 * constructor, and an XML string through GetXMLValues and SetXMLValues. Each measurement object is
 * subscribed to OnPropertyChanged so edits inside it are re-raised here, and the setters move that
 * subscription when an object is swapped. Loading from XML also derives weight from b, h, d and
 * specificweight, replacing the weight that was stored. Subclasses add XML through appendString
 * and read it back in xmlValues.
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
    class Strenthening : NotifyPropertyChanged, IStrenthening, INotifyPropertyChanged, IDataXMLValues, ISerializable
    {
        #region 멤버필드	

        private IMeasurementProperty<Linear> m_x = null; // x Position of pt          
        private IMeasurementProperty<Linear> m_y = null; // y Position of pt      
        private IMeasurementProperty<Linear> m_b = null; // width
        private IMeasurementProperty<Linear> m_h = null; // Height
        /// <summary>
        /// d joins b and h in the volume that SetXMLValues turns into weight.
        /// </summary>
        private IMeasurementProperty<Linear> m_d = null; // 보강깊이

        //시공기준점위치 (왼쪽아래, 오른쪽 아래, 중간 아래, 원점)
        private EBasePt m_refPt = EBasePt.BottomLeft;
        private EBaseSide m_refSide = EBaseSide.BackSide;

        /// <summary>
        /// A plain double, not a measurement object, so it has no unit indexer and no inner events.
        /// When weight is derived, it multiplies a volume in m3 to give kN.
        /// </summary>
        private double m_specificweight; //비중 kN/m3
        private IMeasurementProperty<Pointload> m_weight; //작용하중 kN    

        //ID
        private int m_id;
        #endregion


        #region 생성자
        /// <summary>
        /// Starts specificweight at 25.0 and subscribes OnPropertyChanged to each measurement
        /// object. The two enums and specificweight notify only through their setters.
        /// </summary>
        public Strenthening()
        {
            m_x = new MeasurementProperty<SellaVia.Measurement.Linear>("x");
            m_y = new MeasurementProperty<SellaVia.Measurement.Linear>("y");
            m_b = new MeasurementProperty<SellaVia.Measurement.Linear>("b");
            m_h = new MeasurementProperty<SellaVia.Measurement.Linear>("h");
            m_d = new MeasurementProperty<SellaVia.Measurement.Linear>("d");
            m_refPt = EBasePt.BottomLeft;
            m_refSide = EBaseSide.BackSide;
            m_specificweight = 25.0d;
            m_weight = new MeasurementProperty<Pointload>("weight");
            m_x.PropertyChanged += OnPropertyChanged;
            m_y.PropertyChanged += OnPropertyChanged;
            m_b.PropertyChanged += OnPropertyChanged;
            m_h.PropertyChanged += OnPropertyChanged;
            m_d.PropertyChanged += OnPropertyChanged;
            m_weight.PropertyChanged += OnPropertyChanged;
        }

        /// <summary>
        /// Reads back the keys that GetObjectData writes, so the key strings must match there. ID
        /// is not among them, so a restored instance has ID 0.
        /// </summary>
        protected Strenthening(SerializationInfo info, StreamingContext context)

        {

            m_x = (IMeasurementProperty<Linear>)info.GetValue("x", typeof(IMeasurementProperty<Linear>));
            m_y = (IMeasurementProperty<Linear>)info.GetValue("y", typeof(IMeasurementProperty<Linear>));
            m_b = (IMeasurementProperty<Linear>)info.GetValue("b", typeof(IMeasurementProperty<Linear>));
            m_h = (IMeasurementProperty<Linear>)info.GetValue("h", typeof(IMeasurementProperty<Linear>));
            m_d = (IMeasurementProperty<Linear>)info.GetValue("d", typeof(IMeasurementProperty<Linear>));
            m_refPt = (EBasePt)info.GetValue("refPt", typeof(EBasePt));
            m_refSide = (EBaseSide)info.GetValue("refSide", typeof(EBaseSide));
            m_weight = (IMeasurementProperty<Pointload>)info.GetValue("weight", typeof(IMeasurementProperty<Pointload>));
            m_specificweight = (double)info.GetValue("specificweight", typeof(double));

        }

        #endregion


        #region 프로퍼티
        /// <summary>
        /// All measurement properties share this setter pattern. The comparison is by reference, so
        /// re-assigning the same instance does nothing, while a different instance with equal
        /// numbers still counts as a change. The handler moves from the old object to the new one
        /// before the event fires. Null is accepted, and the null checks skip the handler step.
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
        /// A new d object is subscribed like the others, but weight is not recomputed here.
        /// </summary>
        public IMeasurementProperty<Linear> d

        {
            get { return m_d; }
            set
            {
                if (value != this.d)
                {
                    IMeasurementProperty<Linear> oldValue = this.d;
                    IMeasurementProperty<Linear> newValue = value;

                    if (this.d != null)
                        this.d.PropertyChanged -= OnPropertyChanged;

                    m_d = newValue;

                    if (this.d != null)
                        this.d.PropertyChanged += OnPropertyChanged;

                    firePropertyChanged("d", oldValue, newValue);
                }

            }

        }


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

        /// <summary>
        /// refSide, like refPt, is a plain enum whose only notification comes from this setter.
        /// SetXMLValues assigns both fields directly and raises nothing for them.
        /// </summary>
        public EBaseSide refSide
        {
            get { return m_refSide; }
            set
            {
                if (value != this.refSide)
                {
                    var oldValue = this.refSide;
                    var newValue = value;
                    m_refSide = newValue;

                    firePropertyChanged("refSide", oldValue, newValue);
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

        /// <summary>
        /// Changing this value raises its own event but leaves weight as it is, because weight is
        /// derived from it only inside SetXMLValues.
        /// </summary>
        public double specificweight

        {
            get { return m_specificweight; }

            set
            {
                if (value != this.specificweight)
                {
                    double oldvalue = this.specificweight;
                    double newvalue = value;

                    m_specificweight = newvalue;                   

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
        /// SetType records the runtime type, so a subclass is restored as itself through its own
        /// serialization constructor.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)

        {
            info.SetType(this.GetType());
            info.AddValue("x", this.x);
            info.AddValue("y", this.y);
            info.AddValue("b", this.b);
            info.AddValue("h", this.h);
            info.AddValue("d", this.d);
            info.AddValue("refPt", this.refPt);
            info.AddValue("refSide", this.refSide);
            info.AddValue("weight", this.weight);
            info.AddValue("specificweight", this.specificweight);
           

        }



        /// <summary>
        /// Writes one Strenthening element with lengths in cm, weight in N and specificweight as
        /// its raw number. All numbers are formatted as 0.##, so 25.0 becomes 25 and 12.3456
        /// becomes 12.35. appendString output goes just before the closing tag.
        /// </summary>
        public virtual string GetXMLValues()
        {

            StringBuilder str = new StringBuilder();
            str.Append(@"<Strenthening>");
            str.Append(XML.ValueString("x", m_x[Linear.cm].ToString("0.##")));
            str.Append(XML.ValueString("y", m_y[Linear.cm].ToString("0.##")));
            str.Append(XML.ValueString("b", m_b[Linear.cm].ToString("0.##")));
            str.Append(XML.ValueString("h", m_h[Linear.cm].ToString("0.##")));
            str.Append(XML.ValueString("d", m_d[Linear.cm].ToString("0.##")));
            str.Append(XML.ValueString("refPt", m_refPt.ToString()));
            str.Append(XML.ValueString("refSide", m_refSide.ToString()));
            str.Append(XML.ValueString("weight", m_weight[Pointload.N].ToString("0.##")));
            str.Append(XML.ValueString("specificweight", m_specificweight.ToString("0.##")));            
           

            str.Append(appendString());
            str.Append(@"</Strenthening>");
            return str.ToString();
        }



        /// <summary>
        /// Returns without doing anything unless the node is named Strenthening, which matches the
        /// root that GetXMLValues writes. Each child is read by name with a default. specificweight
        /// falls back to 0.0 rather than the constructor's 25.0, so if that element is missing the
        /// derived weight becomes 0.
        /// </summary>
        public virtual void SetXMLValues(XmlNode xmlNode)
        {
            if (xmlNode == null) return;

            if (xmlNode.Name != "Strenthening") return;

            m_x[Linear.cm] = XML.GetAttributes(xmlNode.SelectSingleNode("x"), "value", 0.0);
            m_y[Linear.cm] = XML.GetAttributes(xmlNode.SelectSingleNode("y"), "value", 0.0);
            m_b[Linear.cm] = XML.GetAttributes(xmlNode.SelectSingleNode("b"), "value", 0.0);
            m_h[Linear.cm] = XML.GetAttributes(xmlNode.SelectSingleNode("h"), "value", 0.0);
            m_d[Linear.cm] = XML.GetAttributes(xmlNode.SelectSingleNode("d"), "value", 0.0);
            m_refPt = XML.ParseEnum(xmlNode.SelectSingleNode("refPt"), "value", EBasePt.BottomLeft);
            m_refSide= XML.ParseEnum(xmlNode.SelectSingleNode("refSide"), "value", EBaseSide.BackSide);
            m_weight[Pointload.N] = XML.GetAttributes(xmlNode.SelectSingleNode("weight"), "value", 0.0);
            m_specificweight  = XML.GetAttributes(xmlNode.SelectSingleNode("specificweight"), "value",0.0);

            // Volume in m3 from the lengths just read, taken through the m indexer. For example, b
            // 200 cm, h 100 cm and d 30 cm give 2 × 1 × 0.3 = 0.6. With specificweight 25, weight
            // becomes 15 kN, replacing the value read from the weight element above.
            double m3 = b[Linear.m] * h[Linear.m] * d[Linear.m];
            m_weight[Pointload.kN] = specificweight * m3;


            // Runs after weight is derived, so a subclass hook sees the computed value.
            xmlValues(xmlNode);
        }




        /// <summary>
        /// Two instances are equal when their XML text matches, so values that round to the same
        /// 0.## text compare equal. For example, d of 30.001 cm and 30.004 cm both print as 30. ID
        /// is not compared.
        /// </summary>
        public bool Equals(IStrenthening obj)
        {
            if (obj == null) return false;

            return string.Equals(this.GetXMLValues(), obj.GetXMLValues());


        }



        /// <summary>
        /// Hook whose text is placed inside the Strenthening element before its closing tag and is
        /// paired with xmlValues.
        /// </summary>
        protected virtual string appendString()
        {
            return string.Empty;
        }


        /// <summary>
        /// Hook called last in SetXMLValues with the same Strenthening node.
        /// </summary>
        protected virtual void xmlValues(XmlNode xmlNode)
        {

        }

        /// <summary>
        /// Forwards a contained measurement's event with the name it reported and its own event
        /// arguments, not the name of this class's property.
        /// </summary>
        protected void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.firePropertyChanged(e.PropertyName, e);
        }
        #endregion




    }
}
