/*
 * Holds two distributed wind load values, Wd and Ws, each as a measurement property whose own
 * change events this object re-raises. The setters move the PropertyChanged handler from the old
 * instance to the new one, and both the default and the serialization constructors assign through
 * them. Values persist by binary serialization or as a WindLoad XML element in kN/m2, with
 * appendString and xmlValues as hooks for derived loads.
 */
namespace OBDETIA.Project
{
    using System;
    using System.Text;
    using System.Xml;
    using System.Runtime.Serialization;
    using SellaVia.Data;
    using SellaVia.Measurement;
    using OBDETIA.Contracts;
    using System.ComponentModel;

    /// <summary>
    /// 風荷重
    /// </summary>
    [Serializable]
    class WindLoad : NotifyPropertyChanged, IWindLoad
    {
        private IMeasurementProperty<Distributedload> m_wd = null;
        private IMeasurementProperty<Distributedload> m_ws = null;

        public WindLoad()
        {
            // Assigning through the setters attaches the change handlers; the fields start as
            // null, so nothing is detached.
            this.Wd = new MeasurementProperty<Distributedload>("Wd");
            this.Ws = new MeasurementProperty<Distributedload>("Ws");
        }

        protected WindLoad(SerializationInfo info, StreamingContext context)
        {
            // Deserialized instances also go through the setters, so their handlers are attached
            // again.
            this.Wd = (IMeasurementProperty<Distributedload>)info.GetValue("Wd", typeof(IMeasurementProperty<Distributedload>));
            this.Ws = (IMeasurementProperty<Distributedload>)info.GetValue("Ws", typeof(IMeasurementProperty<Distributedload>));
        }

        /// <summary>
        /// 常時の風荷重
        /// </summary>
        public IMeasurementProperty<Distributedload> Wd
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_wd; }
            set
            {
                // This is a reference comparison: only a different instance swaps handlers and
                // notifies, even if its values are equal.
                if (value != this.Wd)
                {
                    var oldValue = this.Wd;
                    var newValue = value;

                    // Detach before replacing and attach after, so changes inside the replaced
                    // instance no longer reach this load's listeners.
                    if (this.Wd != null) (this.Wd as INotifyPropertyChanged).PropertyChanged -= new PropertyChangedEventHandler(OnPropertyChanged);
                    this.m_wd = newValue;
                    if (this.Wd != null) (this.Wd as INotifyPropertyChanged).PropertyChanged += new PropertyChangedEventHandler(OnPropertyChanged);
                    this.firePropertyChanged("Wd", oldValue, newValue);
                }
            }
        }
        /// <summary>
        /// 地震時の風荷重
        /// </summary>
        public IMeasurementProperty<Distributedload> Ws
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_ws; }
            set
            {
                if (value != this.Ws)
                {
                    var oldValue = this.Ws;
                    var newValue = value;

                    if (this.Ws != null) (this.Ws as INotifyPropertyChanged).PropertyChanged -= new PropertyChangedEventHandler(OnPropertyChanged);
                    this.m_ws = newValue;
                    if (this.Ws != null) (this.Ws as INotifyPropertyChanged).PropertyChanged += new PropertyChangedEventHandler(OnPropertyChanged);
                    this.firePropertyChanged("Ws", oldValue, newValue);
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
            // SetType makes deserialization rebuild the runtime type, calling that type's own
            // serialization constructor.
            info.SetType(this.GetType());
            info.AddValue("Wd", this.Wd);
            info.AddValue("Ws", this.Ws);
        }

        /// <summary>
        /// XMLへの書き込み用文字列取得
        /// </summary>
        /// <returns></returns>
        public virtual string GetXMLValues()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<WindLoad>");
            // Both values are written in kN/m2 with format 0.##, so 0.456 kN/m2 is stored as 0.46.
            sb.Append(SellaVia.XML.ValueString("Wd", this.m_wd[Distributedload.kN_m2].ToString("0.##")));
            sb.Append(SellaVia.XML.ValueString("Ws", this.m_ws[Distributedload.kN_m2].ToString("0.##")));
            // Unlike the vertical load, extra elements from appendString come after both values,
            // just before the closing tag.
            sb.Append(this.appendString());
            sb.Append("</WindLoad>");
            return sb.ToString();
        }

        /// <summary>
        /// XMLからの読込み用文字列設定
        /// </summary>
        /// <param name="xmlNode"></param>
        public virtual void SetXMLValues(XmlNode xmlNode)
        {
            if (xmlNode == null) return;
            // Expects the WindLoad element itself; a null node or any other node leaves the values
            // unchanged.
            if (xmlNode.Name != "WindLoad") return;
            // Written into the existing instances, so their handlers stay attached; a missing
            // element gives 0 kN/m2.
            this.m_wd[Distributedload.kN_m2] = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("Wd"), "value", 0);
            this.m_ws[Distributedload.kN_m2] = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("Ws"), "value", 0);
            // Runs after the base values are set, so an override can read them.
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
            // original arguments, not as Wd or Ws.
            this.firePropertyChanged(e.PropertyName, e);
        }
    }
}
