/*
 * Models a vertical point load: its design value Fd, its x, y and z stations, its reference point,
 * its load group and its load factor. The measurement properties are held by reference, and each
 * setter moves this object's PropertyChanged handler from the old instance to the new one, so a
 * change inside Fd, x or z is re-raised here through OnPropertyChanged. The y station is pinned to
 * zero. Values persist either by binary serialization, through GetObjectData and the protected
 * constructor, or as a Load XML element, with appendString and xmlValues as hooks for derived
 * loads.
 */
namespace OBDETIA.Project
{
    using System;
    using System.Runtime.Serialization;
    using System.Xml;
    using System.Text;
    using SellaVia.Data;
    using SellaVia.Measurement;
    using OBDETIA.Contracts;
    using System.ComponentModel;

    /// <summary>
    /// 鉛直荷重
    /// </summary>
    [Serializable]
    class VerticalLoad : NotifyPropertyChanged , IPointload
    {
        private IMeasurementProperty<Pointload> m_fd = null;
        private IMeasurementProperty<Linear> m_x = null;
        /// <summary>
        /// Only y is created at the field; the constructor creates the others through their
        /// setters. SetXMLValues writes into all four through their indexers, so none of them may
        /// be null by then.
        /// </summary>
        private IMeasurementProperty<Linear> m_y = new MeasurementProperty<Linear>("y");
        private IMeasurementProperty<Linear> m_z = null;
        private EBasePt m_refPt = EBasePt.PIER_TOP;
        private ELoadGroup m_loadGrp = ELoadGroup.L1;
        private double m_gamma = 1.5;

        /// <summary>
        /// 鉛直荷重
        /// </summary>
        public VerticalLoad()
        {
            // Assigning through the setters rather than the fields attaches the change handlers;
            // the old values are null, so nothing is detached first.
            this.Fd = new MeasurementProperty<Pointload>("Fd");
            this.x = new MeasurementProperty<Linear>("x");
            this.z = new MeasurementProperty<Linear>("z");
            // These three match the field initializers, so their setters find no change and raise
            // nothing.
            this.refPt = EBasePt.PIER_TOP;
            this.loadGrp = ELoadGroup.L1;
            this.Gamma = 1.5;
        }

        /// <summary>
        /// シリアライズ読込用
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected VerticalLoad(SerializationInfo info, StreamingContext context)
        {
            // Going through the setters here too re-attaches the handlers on the deserialized
            // instances; refPt, loadGrp and gamma are written to their fields and raise nothing.
            this.Fd = (IMeasurementProperty<Pointload>)info.GetValue("Fd", typeof(IMeasurementProperty<Pointload>));
            this.x = (IMeasurementProperty<Linear>)info.GetValue("x", typeof(IMeasurementProperty<Linear>));
            // The y setter ignores the deserialized value and only resets the stored y to zero.
            this.y = (IMeasurementProperty<Linear>)info.GetValue("y", typeof(IMeasurementProperty<Linear>));
            this.z = (IMeasurementProperty<Linear>)info.GetValue("z", typeof(IMeasurementProperty<Linear>));
            this.m_refPt = (EBasePt)info.GetValue("refPt", typeof(EBasePt));
            this.m_loadGrp = (ELoadGroup)info.GetValue("loadGrp", typeof(ELoadGroup));
            this.m_gamma = (double)info.GetValue("gamma", typeof(double));
        }

        /// <summary>
        /// 鉛直荷重値
        /// </summary>
        public IMeasurementProperty<Pointload> Fd
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_fd; }
            set
            {
                // This is a reference comparison: assigning the same instance does nothing, while
                // a different instance with equal values still swaps handlers and notifies.
                if (value != this.Fd)
                {
                    var oldValue = this.Fd;
                    var newValue = value;

                    // Detach before replacing and attach after, so only the current instance
                    // forwards its changes; the value must implement INotifyPropertyChanged for
                    // the cast to give a target.
                    if (this.Fd != null) (this.Fd as INotifyPropertyChanged).PropertyChanged -= new PropertyChangedEventHandler(OnPropertyChanged);
                    this.m_fd = newValue;
                    if (this.Fd != null) (this.Fd as INotifyPropertyChanged).PropertyChanged += new PropertyChangedEventHandler(OnPropertyChanged);
                    this.firePropertyChanged("Fd", oldValue, newValue);
                }
            }
        }

        /// <summary>
        /// ｘ方向測点
        /// </summary>
        public IMeasurementProperty<Linear> x
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_x; }
            set
            {
                if (value != this.x)
                {
                    var oldValue = this.x;
                    var newValue = value;

                    if (this.x != null) (this.x as INotifyPropertyChanged).PropertyChanged -= new PropertyChangedEventHandler(OnPropertyChanged);
                    this.m_x = newValue;
                    if (this.x != null) (this.x as INotifyPropertyChanged).PropertyChanged += new PropertyChangedEventHandler(OnPropertyChanged);
                    this.firePropertyChanged("x", oldValue, newValue);
                }
            }
        }

        /// <summary>
        /// ｙ方向測点（通常の荷重は標準橋軸にかかるため使用しない）
        /// </summary>
        public IMeasurementProperty<Linear> y
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                // Each read builds a fresh property at 0 cm, so m_y is never returned and changes
                // made to the returned object have no effect on this load.
                var value = new MeasurementProperty<Linear>("cm");
                value[Linear.cm] = 0;
                return value;
            }
            set
            {
                // Whatever is assigned is discarded; only the stored y is set back to 0 cm, and no
                // notification is raised.
                this.m_y[Linear.cm] = 0;
            }
        }

        /// <summary>
        /// ｚ方向測点
        /// </summary>
        public IMeasurementProperty<Linear> z
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_z; }
            set
            {
                if (value != this.z)
                {
                    var oldValue = this.z;
                    var newValue = value;

                    if (this.z != null) (this.z as INotifyPropertyChanged).PropertyChanged -= new PropertyChangedEventHandler(OnPropertyChanged);
                    this.m_z = newValue;
                    if (this.z != null) (this.z as INotifyPropertyChanged).PropertyChanged += new PropertyChangedEventHandler(OnPropertyChanged);
                    this.firePropertyChanged("z", oldValue, newValue);
                }
            }
        }

        /// <summary>
        /// 荷重作用位置
        /// </summary>
        public EBasePt refPt
        {
            get { return this.m_refPt; }
            set
            {
                // The enum and double properties notify only when the value changes; they have no
                // nested handlers to move.
                if (value != this.refPt)
                {
                    var oldValue = this.refPt;
                    var newValue = value;
                    this.m_refPt = newValue;
                    this.firePropertyChanged("refPt", oldValue, newValue);
                }
            }
        }

        /// <summary>
        /// 荷重グループ
        /// </summary>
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

        /// <summary>
        /// 荷重ガンマ
        /// </summary>
        public double Gamma
        {
            get { return this.m_gamma; }
            set
            {
                if (value != this.Gamma)
                {
                    var oldValue = this.Gamma;
                    var newValue = value;
                    this.m_gamma = newValue;
                    this.firePropertyChanged("Gamma", oldValue, newValue);
                }
            }
        }

        /// <summary>
        /// シリアライズ書き込み用
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // SetType records the runtime type, so a derived load is rebuilt as that type through
            // its own serialization constructor.
            info.SetType(this.GetType());
            info.AddValue("Fd", this.Fd);
            info.AddValue("x", this.x);
            // y is always written as a fresh zero property taken from the getter.
            info.AddValue("y", this.y);
            info.AddValue("z", this.z);
            info.AddValue("refPt", this.refPt);
            info.AddValue("loadGrp", this.loadGrp);
            info.AddValue("gamma", this.Gamma);
        }

        /// <summary>
        /// XMLへの書き込み用文字列取得
        /// </summary>
        /// <returns></returns>
        public virtual string GetXMLValues()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<Load>");
            // Fd is written in N, and x and z in cm, with format 0.##, so at most two decimals
            // survive: 1234.5678 N is stored as 1234.57.
            sb.Append(SellaVia.XML.ValueString("Fd", this.m_fd[Pointload.N].ToString("0.##")));
            // Derived loads insert their extra elements here, between Fd and x; the base adds
            // none.
            sb.Append( this.appendString());
            sb.Append(SellaVia.XML.ValueString("x", this.m_x[Linear.cm].ToString("0.##")));
            // y is written as the literal 0, whatever is stored.
            sb.Append(SellaVia.XML.ValueString("y", "0"));
            sb.Append(SellaVia.XML.ValueString("z", this.m_z[Linear.cm].ToString("0.##")));
            sb.Append(SellaVia.XML.ValueString("refPt", this.m_refPt.ToString()));
            sb.Append(SellaVia.XML.ValueString("loadGrp", this.m_loadGrp.ToString()));
            sb.Append(SellaVia.XML.ValueString("gamma", this.m_gamma.ToString("0.##")));
            sb.Append("</Load>");
            return sb.ToString();
        }

        /// <summary>
        /// XMLからの読込み用文字列設定
        /// </summary>
        /// <param name="xmlNode"></param>
        public virtual void SetXMLValues(XmlNode xmlNode)
        {
            if (xmlNode == null) return;
            // Unlike the Material reader, this expects the Load element itself and ignores any
            // other node.
            if (xmlNode.Name != "Load") return;

            // Values are written into the existing measurement instances, which keeps their
            // handlers attached; missing elements give 0.
            this.m_fd[Pointload.N] = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("Fd"), "value", 0);
            this.m_x[Linear.cm] = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("x"), "value", 0);
            this.m_y[Linear.cm] = 0;
            this.m_z[Linear.cm] = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("z"), "value", 0);
            // refPt, loadGrp and gamma go straight to the fields, so no notification is raised for
            // them; the fallbacks PIER_TOP, L1 and 1.5 match the constructor defaults.
            this.m_refPt = SellaVia.XML.ParseEnum<EBasePt>(xmlNode.SelectSingleNode("refPt"), "value", EBasePt.PIER_TOP);
            this.m_loadGrp = SellaVia.XML.ParseEnum<ELoadGroup>(xmlNode.SelectSingleNode("loadGrp"), "value", ELoadGroup.L1);
            this.m_gamma = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("gamma"), "value", 1.5);

            // Runs last, so a derived override sees the base values already loaded.
            xmlValues(xmlNode);
        }

        /// <summary>
        /// 荷重への書込用追加XML文字列
        /// </summary>
        /// <returns></returns>
        protected virtual string appendString()
        {
            return string.Empty;
        }

        /// <summary>
        /// 荷重の上書き用XMLValues
        /// </summary>
        /// <param name="xmlNode"></param>
        protected virtual void xmlValues(XmlNode xmlNode)
        { }

        /// <summary>
        /// 荷重プロパティの値変更伝播用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [System.Diagnostics.DebuggerStepThrough]
        protected void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Re-raises the inner property's event under that property's own name and with its
            // original arguments, not under Fd, x or z.
            this.firePropertyChanged(e.PropertyName, e);
        }
    }
}
