/*
 * Models a horizontal point load with a force Fd, plan coordinates x and y, a reference point, a
 * load group and a Gamma value, while z is held at zero. Each setter compares the new value with
 * the current one and reports real changes through firePropertyChanged with old and new values.
 * Fd, x and y are also subscribed to, so a change inside one of them is relayed through
 * OnPropertyChanged. State can be saved by binary serialization (GetObjectData and the protected
 * constructor) or as a Load XML fragment (GetXMLValues and SetXMLValues), and derived classes use
 * appendString and xmlValues to write and read their own extra elements.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using OBDETIA.Contracts;
using SellaVia;
using SellaVia.Data;
using SellaVia.Measurement;

namespace OBDETIA.Project
{
    [Serializable]
    public class HorizontalLoad : NotifyPropertyChanged, IPointload, INotifyPropertyChanged, IDataXMLValues, ISerializable
    {
        #region - Constructors -

        public HorizontalLoad()
        {
            // Assigning through the properties rather than the fields subscribes to each new
            // measurement property, so later edits to a value inside Fd, x or y are relayed.
            this.Fd = new MeasurementProperty<Pointload>("Fd");
            this.x = new MeasurementProperty<Linear>("x");
            this.y = new MeasurementProperty<Linear>("y");
            // Field initializers already hold these defaults, so the setters see equal values here
            // and raise no event.
            this.refPt = EBasePt.GlobalPoint;
            this.loadGrp = ELoadGroup.DefaultLoad;

            // Matches the field initializer and the fallback used by SetXMLValues.
            this.Gamma = 1.5;
        }

        /// <summary>
        /// Chains to the default constructor first, so the measurement properties exist before the
        /// reference point is replaced.
        /// </summary>
        public HorizontalLoad(EBasePt refpt) : this()
        {
            this.refPt = refpt;
        }

        /// <summary>
        /// The keys must match those written by GetObjectData. Fd, x and y go through their setters
        /// and gain subscriptions, while refPt, loadGrp and gamma are written to fields and raise
        /// no events.
        /// </summary>
        protected HorizontalLoad(SerializationInfo info, StreamingContext context)
        {
            this.Fd = (IMeasurementProperty<Pointload>)info.GetValue("Fd", typeof(IMeasurementProperty<Pointload>));
            this.x = (IMeasurementProperty<Linear>)info.GetValue("x", typeof(IMeasurementProperty<Linear>));
            this.y = (IMeasurementProperty<Linear>)info.GetValue("y", typeof(IMeasurementProperty<Linear>));
            // The z setter discards what is read here and only resets m_z to 0 cm.
            this.z = (IMeasurementProperty<Linear>)info.GetValue("z", typeof(IMeasurementProperty<Linear>));
            this.m_refPt = (EBasePt)info.GetValue("refPt", typeof(EBasePt));
            this.m_loadGrp = (ELoadGroup)info.GetValue("loadGrp", typeof(ELoadGroup));

            this.m_gamma = (double)info.GetValue("gamma", typeof(double));
        }

        #endregion

        #region - Members -

        private IMeasurementProperty<Pointload> m_fd = null;
        public IMeasurementProperty<Pointload> Fd
        {
            get { return this.m_fd; }
            set {
                // This is a reference comparison, so assigning the same instance again does
                // nothing.
                if (value != this.Fd)
                {
                    var oldValue = this.Fd;
                    var newValue = value;
                    // Detaching from the old instance first stops it relaying changes to this
                    // load. The null check covers the first assignment, when the field is still
                    // null.
                    if (this.Fd != null) ((INotifyPropertyChanged)this.Fd).PropertyChanged -= this.OnPropertyChanged;
                    this.m_fd = newValue;
                    if (this.Fd != null) ((INotifyPropertyChanged)this.Fd).PropertyChanged += this.OnPropertyChanged;
                    this.firePropertyChanged("Fd", oldValue, newValue);
                }
            }
        }

        private IMeasurementProperty<Linear> m_x = null;
        /// <summary>
        /// Follows the same detach, replace and attach pattern as Fd.
        /// </summary>
        public IMeasurementProperty<Linear> x
        {
            get { return this.m_x; }
            set {
                if (value != this.x)
                {
                    var oldValue = this.x;
                    var newValue = value;
                    if (this.x != null) ((INotifyPropertyChanged)this.x).PropertyChanged -= this.OnPropertyChanged;
                    this.m_x = newValue;
                    if (this.x != null) ((INotifyPropertyChanged)this.x).PropertyChanged += this.OnPropertyChanged;
                    this.firePropertyChanged("x", oldValue, newValue);
                }
            }
        }
        
        private IMeasurementProperty<Linear> m_y = null;
        public IMeasurementProperty<Linear> y
        {
            get { return this.m_y; }
            set {
                if (value != this.y)
                {
                    var oldValue = this.y;
                    var newValue = value;
                    if (this.y != null) ((INotifyPropertyChanged)this.y).PropertyChanged -= this.OnPropertyChanged;
                    this.m_y = newValue;
                    if (this.y != null) ((INotifyPropertyChanged)this.y).PropertyChanged += this.OnPropertyChanged;
                    this.firePropertyChanged("y", oldValue, newValue);
                }
            }
        }

        /// <summary>
        /// The getter never reads this field; it only gives the setter and SetXMLValues somewhere
        /// to write zero.
        /// </summary>
        private IMeasurementProperty<Linear> m_z = new MeasurementProperty<Linear>("z");
        public IMeasurementProperty<Linear> z
        {
            get
            {
                // Each read builds a fresh object holding 0 cm, so edits to a returned instance
                // are lost and no subscription is made.
                var value = new MeasurementProperty<Linear>("cm");
                value[Linear.cm] = 0;

                return value;
            }
            set 
            {
                // The incoming value is ignored, so z always stays at zero.
                this.m_z[Linear.cm] = 0;
            }
        }

        private EBasePt m_refPt = EBasePt.GlobalPoint;
        public EBasePt refPt
        {
            get { return this.m_refPt; }
            set
            {
                if (value != this.refPt)
                {
                    var oldValue = this.refPt;
                    var newValue = value;
                    this.m_refPt = newValue;
                    this.firePropertyChanged("refPt", oldValue, newValue);
                }
            }
        }

        private ELoadGroup m_loadGrp = ELoadGroup.DefaultLoad;
        public ELoadGroup loadGrp
        {
            get { return this.m_loadGrp; }
            set
            {
                if (value != this.loadGrp)
                {
                    var oldValue = this.loadGrp;
                    var newValue = value;
                    this.m_loadGrp = newValue;
                    this.firePropertyChanged("loadGrp", oldValue, newValue);
                }
            }
        }

        private double m_gamma = 1.5;
        public double Gamma
        {
            get { return this.m_gamma; }
            set
            {
                // This is an exact double comparison, so even a rounding-level difference raises
                // the event.
                if (value != this.Gamma)
                {
                    var oldValue = this.Gamma;
                    var newValue = value;
                    this.m_gamma = newValue;
                    this.firePropertyChanged("Gamma", oldValue, newValue);
                }
            }
        }

        #endregion

        #region - ISerializable -

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // SetType records the runtime type, so a derived load is rebuilt through its own
            // serialization constructor.
            info.SetType(this.GetType());

            info.AddValue("Fd", this.Fd);
            info.AddValue("x", this.x);
            info.AddValue("y", this.y);
            info.AddValue("z", this.y);
            info.AddValue("refPt", this.refPt);
            info.AddValue("loadGrp", this.loadGrp);

            info.AddValue("gamma", this.Gamma);
        }

        #endregion

        #region - IDataXMLValues -

        /// <summary>
        /// CreateXMLValues
        /// </summary>
        public virtual string GetXMLValues()
        {
            // Children are written in this order: Fd, any extra elements from appendString, x, y,
            // z, refPt, loadGrp and gamma.
            var sbuilder = new StringBuilder();
            sbuilder.Append("<Load>");

            // Fd is written in N. The "0.##" format keeps at most two decimals, so 1234.567
            // becomes "1234.57" and 10.0 becomes "10".
            sbuilder.Append(SellaVia.XML.ValueString("Fd", this.m_fd[Pointload.N].ToString("0.##")));
            sbuilder.Append(this.appendString());
            // Coordinates are written in cm, the same unit SetXMLValues reads them back in.
            sbuilder.Append(SellaVia.XML.ValueString("x", this.m_x[Linear.cm].ToString("0.##")));
            sbuilder.Append(SellaVia.XML.ValueString("y", this.m_y[Linear.cm].ToString("0.##")));
            sbuilder.Append(SellaVia.XML.ValueString("z", "0"));
            // Enums are written by name, which is the form ParseEnum reads back.
            sbuilder.Append(SellaVia.XML.ValueString("refPt", this.m_refPt.ToString()));
            sbuilder.Append(SellaVia.XML.ValueString("loadGrp", this.m_loadGrp.ToString()));
            sbuilder.Append(SellaVia.XML.ValueString("gamma", this.m_gamma.ToString("0.##")));

            sbuilder.Append("</Load>");

            return sbuilder.ToString();
        }

        /// <summary>
        /// SetXMLValues
        /// </summary>
        public virtual void SetXMLValues(XmlNode xmlNode)
        {
            // A null or non-Load node leaves every current value unchanged.
            if (xmlNode == null) return;
            if (xmlNode.Name != "Load") return;

            // Values are written into the existing measurement objects instead of replacing them,
            // so the subscriptions stay in place. A missing child or attribute gives 0.0.
            this.m_fd[Pointload.N] = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("Fd"), "value", 0.0);
            this.m_x[Linear.cm] = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("x"), "value", 0.0);
            this.m_y[Linear.cm] = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("y"), "value", 0.0);
            this.m_z[Linear.cm] = 0;
            // Writing straight to the fields raises no refPt or loadGrp event. A missing or
            // unreadable value falls back to GlobalPoint or DefaultLoad.
            this.m_refPt = SellaVia.XML.ParseEnum(xmlNode.SelectSingleNode("refPt"), "value", EBasePt.GlobalPoint);
            this.m_loadGrp = SellaVia.XML.ParseEnum(xmlNode.SelectSingleNode("loadGrp"), "value", ELoadGroup.DefaultLoad);

            this.m_gamma = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("gamma"), "value", 1.5);

            // This runs last, so a derived class reads its extra elements after the base values
            // are set.
            this.xmlValues(xmlNode);
        }

        /// <summary>
        /// A derived class returns extra XML here, and it is placed right after Fd. The base class
        /// adds nothing.
        /// </summary>
        protected virtual string appendString()
        {
            return string.Empty;
        }

        /// <summary>
        /// This is the reading counterpart to appendString and is called at the end of
        /// SetXMLValues.
        /// </summary>
        protected virtual void xmlValues(XmlNode xmlNode)
        {
        }

        #endregion

        #region - Functions -

        /// <summary>
        /// A change inside Fd, x or y is passed on under the nested property's own name, not under
        /// "Fd", "x" or "y".
        /// </summary>
        protected void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.firePropertyChanged(e.PropertyName, e);
        }

        #endregion
    }
}
