/*
 * Models one spacer-bolt or anchor element as a bindable data object: it stores position, type,
 * thread, cavity, length and several load values, and raises change notifications for every
 * settable property. Load and coordinate values are measurement objects whose own change events
 * are forwarded through OnPropertyChanged, so a change inside a value reaches this object's
 * listeners. Several members derive data from that state: Name and DTKey build text keys, LDFrd
 * and UpdateHFVFrd set resistance loads, CalcDSLength sets Length, and CalcDSOrderNo fills order
 * numbers from the TAB_ORDERNO table. The state round-trips through both binary serialization
 * (ISerializable) and a flat XML string. GetObjectData and the serialization constructor must use
 * the same key names, and GetXMLValues and SetXMLValues must use the same element names.
 */
using System;
using System.Runtime.Serialization;
using System.Globalization;
using System.Text;
using System.Xml;
using System.Linq;
using SellaVia.Measurement;
using System.Diagnostics;
using OBDETIA.Contracts;

namespace OBDETIA.Project
{
    /// <summary>
    /// Serializable through ISerializable, so the field set is defined by GetObjectData and the
    /// protected constructor, not by the fields themselves. Both serializers write a fixed list of
    /// fields, so any field added here has to be added to GetObjectData, the serialization
    /// constructor, GetXMLValues, SetXMLValues and, if it holds a result, clearResults.
    /// </summary>
    [Serializable]
    class SpacerBolt : NotifyPropertyChanged, ISpacerBolt, ISerializable
    {
        /// <summary>
        /// Starts as null so that the first assignment through the x setter in the constructor has
        /// no old handler to detach.
        /// </summary>
        private IMeasurementProperty<Linear> m_x = null;
        private IMeasurementProperty<Linear> m_y = null;
        private EHorizontalAnchorType m_type;
        private ESuportArt m_kat;
        /// <summary>
        /// Reference point of the x/y coordinates. The constructor sets Zero, while SetXMLValues
        /// falls back to Center when the XML has no refPt element.
        /// </summary>
        private EBasePt m_refPt = EBasePt.Zero;
        /// <summary>
        /// Read in kN by Name, UpdateHFVFrd and DTKey. UpdateHFVFrd only acts when it holds exactly
        /// 2.5 or 5.0 kN.
        /// </summary>
        private IMeasurementProperty<SellaVia.Measurement.Pointload> m_loadgroup;
        /// <summary>
        /// Output of UpdateHFVFrd. Its kN value is overwritten in place rather than replaced, so
        /// listeners attached to this object stay attached.
        /// </summary>
        private IMeasurementProperty<SellaVia.Measurement.Pointload> m_frd;
        private IMeasurementProperty<SellaVia.Measurement.Pointload> m_zrd;
        private IMeasurementProperty<SellaVia.Measurement.Pointload> m_nrdc;
        private IMeasurementProperty<SellaVia.Measurement.Pointload> m_nrdg;
        private IMeasurementProperty<SellaVia.Measurement.Pointload> m_nrdw;
        private string m_thread;
        private string m_material;
        private string m_designation;
        /// <summary>
        /// Plain double with no unit wrapper. CalcDSLength rounds it to a multiple of 20 before
        /// adding a thread allowance, and Name and DTKey print it directly.
        /// </summary>
        private double m_cavity;
        /// <summary>
        /// Written by CalcDSLength for DS types. Name shows it with no decimals for HKZ elements.
        /// </summary>
        private double m_length;
        private IMeasurementProperty<SellaVia.Measurement.Pointload> m_loadDg;
        private IMeasurementProperty<SellaVia.Measurement.Pointload> m_loadDwd;
        private IMeasurementProperty<SellaVia.Measurement.Pointload> m_loadDws;
        /// <summary>
        /// Holds an element key string. LDFrd matches it exactly or by prefix, DTKey checks its
        /// "LD"/"HKZ" prefix, and CalcDSOrderNo uses it as a lookup key.
        /// </summary>
        private string m_ld;
        private string m_orderNo;
        private IMeasurementProperty<SellaVia.Measurement.Linear> m_rmin = null;
        private string m_hfv_b;
        private string m_fix1;
        private string m_fix2;
        private IMeasurementProperty<SellaVia.Measurement.Pointload> m_liftoffload;
        private string m_orderNoHFVB;
        private string m_orderNoLD;
        private string m_favhfv;
        /// <summary>
        /// Builds a DS13 standard element with 120 as cavity, empty strings and fresh named
        /// measurement objects, so no getter used by Name, DTKey or the XML methods returns null
        /// afterwards.
        /// </summary>
        public SpacerBolt()
        {
            Type = EHorizontalAnchorType.DS13;
            Kat = ESuportArt.StandartElement;
            // x and y go through their setters, which attach OnPropertyChanged to the new objects.
            // The load and rmin fields below are assigned directly, so their inner changes are not
            // forwarded until a setter replaces them.
            x = new MeasurementProperty<Linear>("x");
            y = new MeasurementProperty<Linear>("y");
            refPt = EBasePt.Zero;
            // Each measurement object gets a name string that matches its serialization key. Only
            // "LiftOffload" differs in case from the property name.
            m_loadgroup = new MeasurementProperty<SellaVia.Measurement.Pointload>("loadgroup");
            m_frd = new MeasurementProperty<SellaVia.Measurement.Pointload>("frd");
            m_zrd = new MeasurementProperty<SellaVia.Measurement.Pointload>("zrd");
            m_nrdc = new MeasurementProperty<SellaVia.Measurement.Pointload>("nrdc");
            m_nrdg = new MeasurementProperty<SellaVia.Measurement.Pointload>("nrdg");
            m_nrdw = new MeasurementProperty<SellaVia.Measurement.Pointload>("nrdw");
            m_thread = "";
            m_material = "";
            m_designation = "";
            // The same 120 is the fallback cavity in SetXMLValues, so a new object and a loaded
            // XML node without a cavity element agree.
            m_cavity = 120;
            m_length = 0;
            m_loadDg = new MeasurementProperty<SellaVia.Measurement.Pointload>("loadDg");
            m_loadDwd = new MeasurementProperty<SellaVia.Measurement.Pointload>("loadDwd");
            m_loadDws = new MeasurementProperty<SellaVia.Measurement.Pointload>("loadDws");
            m_ld = "";
            m_orderNo = "";
            m_rmin = new MeasurementProperty<SellaVia.Measurement.Linear>("rmin");
            m_hfv_b = "";
            m_fix1 = "";
            m_fix2 = "";
            m_liftoffload = new MeasurementProperty<SellaVia.Measurement.Pointload>("LiftOffload");
            m_orderNoHFVB = "";
            m_orderNoLD = "";
            m_favhfv = "";
        }

        /// <summary>
        /// Deserialization constructor used by the formatter. Values are looked up by key name, so
        /// the order of reads does not have to match the order in GetObjectData. A key missing from
        /// the stream makes info.GetValue throw, so every key listed here must also be written
        /// there.
        /// </summary>
        protected SpacerBolt(SerializationInfo info, StreamingContext context)
        {
            // Type, Kat, x, y and refPt are set through their setters. Because x and y use the
            // setter, OnPropertyChanged is subscribed to the restored coordinate objects.
            Type = (EHorizontalAnchorType)info.GetValue("type", typeof(EHorizontalAnchorType));
            Kat = (ESuportArt)info.GetValue("kat", typeof(ESuportArt));
            x = (IMeasurementProperty<Linear>)info.GetValue("x", typeof(IMeasurementProperty<Linear>));
            y = (IMeasurementProperty<Linear>)info.GetValue("y", typeof(IMeasurementProperty<Linear>));
            refPt = (EBasePt)info.GetValue("refPt", typeof(EBasePt));
            // These measurement fields are assigned directly, so no PropertyChanged handler is
            // attached to the restored load objects.
            m_loadgroup = (IMeasurementProperty<SellaVia.Measurement.Pointload>)info.GetValue("loadgroup", typeof(IMeasurementProperty<SellaVia.Measurement.Pointload>));
            m_frd = (IMeasurementProperty<SellaVia.Measurement.Pointload>)info.GetValue("frd", typeof(IMeasurementProperty<SellaVia.Measurement.Pointload>));
            m_thread = (string)info.GetValue("thread", typeof(string));
            m_material = (string)info.GetValue("material", typeof(string));
            m_designation = (string)info.GetValue("designation", typeof(string));
            m_cavity = (double)info.GetValue("cavity", typeof(double));
            m_length = (double)info.GetValue("length", typeof(double));
            m_loadDg = (IMeasurementProperty<SellaVia.Measurement.Pointload>)info.GetValue("loadDg", typeof(IMeasurementProperty<SellaVia.Measurement.Pointload>));
            m_loadDwd = (IMeasurementProperty<SellaVia.Measurement.Pointload>)info.GetValue("loadDwd", typeof(IMeasurementProperty<SellaVia.Measurement.Pointload>));
            m_loadDws = (IMeasurementProperty<SellaVia.Measurement.Pointload>)info.GetValue("loadDws", typeof(IMeasurementProperty<SellaVia.Measurement.Pointload>));
            m_ld = (string)info.GetValue("ld", typeof(string));
            m_orderNo = (string)info.GetValue("orderNo", typeof(string));
            m_rmin = (IMeasurementProperty<SellaVia.Measurement.Linear>)info.GetValue("rmin", typeof(IMeasurementProperty<SellaVia.Measurement.Linear>));
            m_hfv_b = (string)info.GetValue("hfv_b", typeof(string));
            m_fix1 = (string)info.GetValue("fix1", typeof(string));
            m_fix2 = (string)info.GetValue("fix2", typeof(string));
            m_liftoffload = (IMeasurementProperty<SellaVia.Measurement.Pointload>)info.GetValue("LiftOffload", typeof(IMeasurementProperty<SellaVia.Measurement.Pointload>));
            m_orderNoHFVB = (string)info.GetValue("orderNoHFVB", typeof(string));
            m_orderNoLD = (string)info.GetValue("orderNoLD", typeof(string));
            m_favhfv = (string)info.GetValue("favhfv", typeof(string));
            // The zrd/nrd keys are read last and are also written last in GetObjectData. Their
            // position makes no difference because lookup is by name.
            m_zrd = (IMeasurementProperty<SellaVia.Measurement.Pointload>)info.GetValue("zrd", typeof(IMeasurementProperty<SellaVia.Measurement.Pointload>));
            m_nrdc = (IMeasurementProperty<SellaVia.Measurement.Pointload>)info.GetValue("nrdc", typeof(IMeasurementProperty<SellaVia.Measurement.Pointload>));
            m_nrdg = (IMeasurementProperty<SellaVia.Measurement.Pointload>)info.GetValue("nrdg", typeof(IMeasurementProperty<SellaVia.Measurement.Pointload>));
            m_nrdw = (IMeasurementProperty<SellaVia.Measurement.Pointload>)info.GetValue("nrdw", typeof(IMeasurementProperty<SellaVia.Measurement.Pointload>));
        }

        /// <summary>
        /// Coordinate wrapper. The setter detaches this object from the old value's
        /// PropertyChanged, stores the new one, attaches to it and then raises "x" with the old and
        /// new references. The other measurement-valued properties follow the same steps.
        /// </summary>
        public IMeasurementProperty<Linear> x
        {
            get { return m_x; }
            set
            {
                // For interface-typed operands == is reference equality, so assigning a different
                // object that holds equal values still counts as a change.
                if (value == x)
                    return;
                IMeasurementProperty<Linear> _old = x;
                IMeasurementProperty<Linear> _new = value;
                // Detaching must happen before m_x is overwritten. Afterwards x returns the new
                // object and the old handler could no longer be removed.
                if (x != null)
                    x.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChanged);
                m_x = _new;
                // A null value is accepted. It simply gets no subscription, and later reads of the
                // coordinate through GetXMLValues would then fail.
                if (x != null)
                    x.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChanged);
                // Raised only after the field holds the new object, so a handler that reads x sees
                // the new value.
                this.firePropertyChanged("x", _old, _new);
            }
        }

        /// <summary>
        /// Same detach, store, attach and notify sequence as x, applied to the second coordinate.
        /// </summary>
        public IMeasurementProperty<Linear> y
        {
            get { return m_y; }
            set
            {
                if (value == y)
                    return;
                IMeasurementProperty<Linear> _old = y;
                IMeasurementProperty<Linear> _new = value;
                if (y != null)
                    y.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChanged);
                m_y = _new;
                if (y != null)
                    y.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChanged);
                this.firePropertyChanged("y", _old, _new);
            }
        }

        /// <summary>
        /// Value-type property. Equal enum values return early, so no event fires for a repeated
        /// assignment.
        /// </summary>
        public ESuportArt Kat
        {
            get { return m_kat; }
            set
            {
                if (value == Kat)
                    return;
                ESuportArt _old = Kat;
                ESuportArt _new = value;
                m_kat = _new;
                this.firePropertyChanged("Kat", _old, _new);
            }
        }

        /// <summary>
        /// Type drives almost every derived member: TypeStr, Name, DTKey, CalcDSLength and
        /// CalcDSOrderNo all branch on it.
        /// </summary>
        public EHorizontalAnchorType Type
        {
            get { return m_type; }
            set
            {
                if (value == Type)
                    return;
                Contracts.EHorizontalAnchorType _old = Type;
                Contracts.EHorizontalAnchorType _new = value;
                m_type = _new;
                this.firePropertyChanged("Type", _old, _new);
            }
        }

        /// <summary>
        /// Maps the enum to its display prefix. Name, CalcDSOrderNo and DTKey build their keys on
        /// this text, for example DS13 becomes "DS-13" and DS13_SL30 becomes "DS-13-SL30".
        /// </summary>
        public string TypeStr
        {
            get
            {
                switch (m_type)
                {
                    case EHorizontalAnchorType.DS13:
                        return "DS-13";
                    case EHorizontalAnchorType.DS18:
                        return "DS-18";
                    case EHorizontalAnchorType.DS25:
                        return "DS-25";
                    case EHorizontalAnchorType.DS30:
                        return "DS-30";
                    case EHorizontalAnchorType.DS35:
                        return "DS-35";
                    case Contracts.EHorizontalAnchorType.HFV:
                        return "HFV";
                    case Contracts.EHorizontalAnchorType.HKZ:
                        return "HKZ";
                    case Contracts.EHorizontalAnchorType.SPV:
                        return "SPV";
                    case Contracts.EHorizontalAnchorType.WDI:
                        return "WDI";
                    case Contracts.EHorizontalAnchorType.WDK:
                        return "WDK";
                    case Contracts.EHorizontalAnchorType.SC:
                        return "SC";
                    case Contracts.EHorizontalAnchorType.DS13_SL30:
                        return "DS-13-SL30";
                }
                // Any enum value without a case falls through to the empty string, so Name then
                // starts with a hyphen, for example "-16-120".
                return "";
            }
        }

        /// <summary>
        /// Assigning the same enum value raises nothing. Only real changes notify listeners with
        /// the old and new point.
        /// </summary>
        public EBasePt refPt
        {
            get { return m_refPt; }
            set
            {
                if (value == refPt)
                    return;
                EBasePt _old = refPt;
                EBasePt _new = value;
                m_refPt = _new;
                this.firePropertyChanged("refPt", _old, _new);
            }
        }

        /// <summary>
        /// Replacing the load group object moves the subscription to the new object. Changing its
        /// kN value in place keeps the same object and needs no setter call.
        /// </summary>
        public IMeasurementProperty<SellaVia.Measurement.Pointload> LoadGroup
        {
            get { return m_loadgroup; }
            set
            {
                if (value == LoadGroup)
                    return;
                IMeasurementProperty<SellaVia.Measurement.Pointload> _old = LoadGroup;
                IMeasurementProperty<SellaVia.Measurement.Pointload> _new = value;
                if (LoadGroup != null)
                    LoadGroup.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChanged);
                m_loadgroup = _new;
                if (LoadGroup != null)
                    LoadGroup.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChanged);
                this.firePropertyChanged("LoadGroup", _old, _new);
            }
        }

        /// <summary>
        /// Replacing Frd moves the subscription as well. UpdateHFVFrd never calls this setter and
        /// writes into the existing object's kN slot instead.
        /// </summary>
        public IMeasurementProperty<SellaVia.Measurement.Pointload> Frd
        {
            get { return m_frd; }
            set
            {
                if (value == Frd)
                    return;
                IMeasurementProperty<SellaVia.Measurement.Pointload> _old = Frd;
                IMeasurementProperty<SellaVia.Measurement.Pointload> _new = value;
                if (Frd != null)
                    Frd.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChanged);
                m_frd = _new;
                if (Frd != null)
                    Frd.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChanged);
                this.firePropertyChanged("Frd", _old, _new);
            }
        }

        /// <summary>
        /// Same subscription swap as Frd. The value is only stored, serialized and cleared by
        /// clearResults.
        /// </summary>
        public IMeasurementProperty<SellaVia.Measurement.Pointload> Zrd
        {
            get { return m_zrd; }
            set
            {
                if (value == Zrd)
                    return;
                IMeasurementProperty<SellaVia.Measurement.Pointload> _old = Zrd;
                IMeasurementProperty<SellaVia.Measurement.Pointload> _new = value;
                if (Zrd != null)
                    Zrd.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChanged);
                m_zrd = _new;
                if (Zrd != null)
                    Zrd.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChanged);
                this.firePropertyChanged("Zrd", _old, _new);
            }
        }

        /// <summary>
        /// Same subscription swap as Frd.
        /// </summary>
        public IMeasurementProperty<SellaVia.Measurement.Pointload> Nrdc
        {
            get { return m_nrdc; }
            set
            {
                if (value == Nrdc)
                    return;
                IMeasurementProperty<SellaVia.Measurement.Pointload> _old = Nrdc;
                IMeasurementProperty<SellaVia.Measurement.Pointload> _new = value;
                if (Nrdc != null)
                    Nrdc.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChanged);
                m_nrdc = _new;
                if (Nrdc != null)
                    Nrdc.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChanged);
                this.firePropertyChanged("Nrdc", _old, _new);
            }
        }

        /// <summary>
        /// Same subscription swap as Frd.
        /// </summary>
        public IMeasurementProperty<SellaVia.Measurement.Pointload> Nrdg
        {
            get { return m_nrdg; }
            set
            {
                if (value == Nrdg)
                    return;
                IMeasurementProperty<SellaVia.Measurement.Pointload> _old = Nrdg;
                IMeasurementProperty<SellaVia.Measurement.Pointload> _new = value;
                if (Nrdg != null)
                    Nrdg.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChanged);
                m_nrdg = _new;
                if (Nrdg != null)
                    Nrdg.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChanged);
                this.firePropertyChanged("Nrdg", _old, _new);
            }
        }

        /// <summary>
        /// Same subscription swap as Frd.
        /// </summary>
        public IMeasurementProperty<SellaVia.Measurement.Pointload> Nrdw
        {
            get { return m_nrdw; }
            set
            {
                if (value == Nrdw)
                    return;
                IMeasurementProperty<SellaVia.Measurement.Pointload> _old = Nrdw;
                IMeasurementProperty<SellaVia.Measurement.Pointload> _new = value;
                if (Nrdw != null)
                    Nrdw.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChanged);
                m_nrdw = _new;
                if (Nrdw != null)
                    Nrdw.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChanged);
                this.firePropertyChanged("Nrdw", _old, _new);
            }
        }

        /// <summary>
        /// Thread text is matched exactly by UpdateHFVFrd (for example "1/3/4") and CalcDSLength
        /// (for example "16"), and by substring in DTKey. Any extra whitespace or spelling
        /// difference falls into the default branches.
        /// </summary>
        public string Thread
        {
            get { return m_thread; }
            set
            {
                if (value == Thread)
                    return;
                string _old = Thread;
                string _new = value;
                m_thread = _new;
                this.firePropertyChanged("Thread", _old, _new);
            }
        }

        /// <summary>
        /// Only "HFV-B-WB" and "HFV-B-A4" count as the adhesive/wood variant in UpdateHFVFrd and
        /// DTKey. Any non-empty value also triggers an order-number lookup for HFV types in
        /// CalcDSOrderNo.
        /// </summary>
        public string HFV_B
        {
            get { return m_hfv_b; }
            set
            {
                if (value == HFV_B)
                    return;
                string _old = HFV_B;
                string _new = value;
                m_hfv_b = _new;
                this.firePropertyChanged("HFV_B", _old, _new);
            }
        }

        /// <summary>
        /// String compare is by value, so assigning an equal string raises no event.
        /// </summary>
        public string Fix1
        {
            get { return m_fix1; }
            set
            {
                if (value == Fix1)
                    return;
                string _old = Fix1;
                string _new = value;
                m_fix1 = _new;
                this.firePropertyChanged("Fix1", _old, _new);
            }
        }

        /// <summary>
        /// Appended to the DTKey only in the LD/HKZ branch. The value is used as is, even when
        /// empty.
        /// </summary>
        public string Fix2
        {
            get { return m_fix2; }
            set
            {
                if (value == Fix2)
                    return;
                string _old = Fix2;
                string _new = value;
                m_fix2 = _new;
                this.firePropertyChanged("Fix2", _old, _new);
            }
        }

        /// <summary>
        /// Appears as the last segment of Name for HKZ and SPV elements.
        /// </summary>
        public string Material
        {
            get { return m_material; }
            set
            {
                if (value == Material)
                    return;
                string _old = this.Material;
                string _new = value;
                m_material = _new;
                this.firePropertyChanged("Material", _old, _new);
            }
        }

        /// <summary>
        /// Raw cavity value. CalcDSLength and CalcDSOrderNo round it to the nearest multiple of 20,
        /// while Name and DTKey use it unrounded.
        /// </summary>
        public double Cavity
        {
            get { return m_cavity; }
            set
            {
                // Exact double comparison, so a value that differs only by rounding noise still
                // counts as a change and fires an event.
                if (value == Cavity)
                    return;
                double _old = Cavity;
                double _new = value;
                m_cavity = _new;
                this.firePropertyChanged("Cavity", _old, _new);
            }
        }
        /// <summary>
        /// Normally written by CalcDSLength rather than by users, though the setter is public and
        /// notifies like the others.
        /// </summary>
        public double Length
        {
            get { return m_length; }
            set
            {
                if (value == Length)
                    return;
                double _old = Length;
                double _new = value;
                m_length = _new;
                this.firePropertyChanged("Length", _old, _new);
            }
        }
        /// <summary>
        /// Builds a display and lookup key from Type and the fields that matter for that type. It
        /// is also the first part of DTKey and the default order-number key.
        /// </summary>
        public string Name
        {
            get
            {
                // HFV has three forms: a doubled SL30, a single SL30, or thread plus load group in
                // kN with one decimal in invariant culture. For example, Thread "2/3/4" with a 2.5
                // kN load group gives "HFV-2/3/4-2.5".
                if (Type == EHorizontalAnchorType.HFV)
                {
                    // The exact "SL30x2" thread is checked before "SL30", giving "2 x HFV-SL30".
                    // Reversing the order would not matter here, because both tests are exact
                    // string equality.
                    if (Thread == "SL30x2")
                        return String.Format("2 x {0}-{1}", TypeStr, "SL30");
                    else if (Thread == "SL30")
                        return String.Format("{0}-{1}", TypeStr, "SL30");
                    else
                        return String.Format("{0}-{1}-{2}", TypeStr, Thread, LoadGroup[SellaVia.Measurement.Pointload.kN].ToString("F1", CultureInfo.InvariantCulture));
                }
                else if (Type == EHorizontalAnchorType.HKZ)
                {
                    // Length is printed with no decimals by the {2:0} format, for example Thread
                    // "M12", Length 152.4 and Material "A4" give "HKZ-M12-152-A4".
                    return String.Format("{0}-{1}-{2:0}-{3}", TypeStr, Thread, Length, Material);
                }
                else if (Type == EHorizontalAnchorType.SPV)
                    return String.Format("{0}-{1}-{2:0}-{3}", TypeStr, LoadGroup[SellaVia.Measurement.Pointload.kN].ToString("F1", CultureInfo.InvariantCulture), Cavity, Material);
                else if (Type == EHorizontalAnchorType.WDK)
                    return String.Format("{0}-DUE-{1}-{2}", TypeStr, LoadGroup[SellaVia.Measurement.Pointload.kN].ToString("F1", CultureInfo.InvariantCulture), Thread);
                else if (Type == EHorizontalAnchorType.WDI)
                    return String.Format("{0}-{1}", TypeStr, LoadGroup[SellaVia.Measurement.Pointload.kN].ToString("F1", CultureInfo.InvariantCulture));
                else if (Type == EHorizontalAnchorType.SC)
                    return String.Format("{0}", TypeStr);

                // DS types and any other unlisted type use prefix-thread-cavity with the raw
                // cavity, for example DS13, Thread "16", Cavity 130 gives "DS-13-16-130".
                return String.Format("{0}-{1}-{2}", TypeStr, Thread, Cavity);
            }
        }
        /// <summary>
        /// Free text that is stored, serialized and cleared. No derived member reads it.
        /// </summary>
        public string Designation
        {
            get { return m_designation; }
            set
            {
                if (value == Designation)
                    return;
                string _old = Designation;
                string _new = value;
                m_designation = _new;
                this.firePropertyChanged("Designation", _old, _new);
            }
        }
        /// <summary>
        /// Same subscription swap as Frd.
        /// </summary>
        public IMeasurementProperty<SellaVia.Measurement.Pointload> LoadDg
        {
            get { return m_loadDg; }
            set
            {
                if (value == LoadDg)
                    return;
                IMeasurementProperty<SellaVia.Measurement.Pointload> _old = LoadDg;
                IMeasurementProperty<SellaVia.Measurement.Pointload> _new = value;
                if (LoadDg != null)
                    LoadDg.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChanged);
                m_loadDg = _new;
                if (LoadDg != null)
                    LoadDg.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChanged);
                this.firePropertyChanged("LoadDg", _old, _new);
            }
        }

        /// <summary>
        /// Same subscription swap as Frd.
        /// </summary>
        public IMeasurementProperty<SellaVia.Measurement.Pointload> LoadDwd
        {
            get { return m_loadDwd; }
            set
            {
                if (value == LoadDwd)
                    return;
                IMeasurementProperty<SellaVia.Measurement.Pointload> _old = LoadDwd;
                IMeasurementProperty<SellaVia.Measurement.Pointload> _new = value;
                if (LoadDwd != null)
                    LoadDwd.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChanged);
                m_loadDwd = _new;
                if (LoadDwd != null)
                    LoadDwd.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChanged);
                this.firePropertyChanged("LoadDwd", _old, _new);
            }
        }

        /// <summary>
        /// LoadDws backs both this property and SuctionLoad. Replacing it here changes what
        /// SuctionLoad returns.
        /// </summary>
        public IMeasurementProperty<SellaVia.Measurement.Pointload> LoadDws
        {
            get { return m_loadDws; }
            set
            {
                if (value == LoadDws)
                    return;
                IMeasurementProperty<SellaVia.Measurement.Pointload> _old = LoadDws;
                IMeasurementProperty<SellaVia.Measurement.Pointload> _new = value;
                if (LoadDws != null)
                    LoadDws.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChanged);
                m_loadDws = _new;
                if (LoadDws != null)
                    LoadDws.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChanged);
                this.firePropertyChanged("LoadDws", _old, _new);
            }
        }

        /// <summary>
        /// Read by LDFrd, DTKey and CalcDSOrderNo, so changing it changes the element resistance,
        /// the table key and the order lookup.
        /// </summary>
        public string LD
        {
            get { return m_ld; }
            set
            {
                if (value == LD)
                    return;
                // Reads the field directly, which has the same value as the getter.
                string _old = m_ld;
                string _new = value;
                m_ld = _new;
                this.firePropertyChanged("LD", _old, _new);
            }
        }

        /// <summary>
        /// Usually filled by CalcDSOrderNo from the first matching TAB_ORDERNO row. Going through
        /// this setter means the lookup raises a change event.
        /// </summary>
        public string orderNo
        {
            get { return m_orderNo; }
            set
            {
                if (value == orderNo)
                    return;
                string _old = orderNo;
                string _new = value;
                m_orderNo = _new;
                this.firePropertyChanged("orderNo", _old, _new);
            }
        }

        /// <summary>
        /// Filled by CalcDSOrderNo from the HFV_B lookup, only for HFV types with a non-empty
        /// HFV_B.
        /// </summary>
        public string orderNoHFVB
        {
            get { return m_orderNoHFVB; }
            set
            {
                if (value == orderNoHFVB)
                    return;
                string _old = orderNoHFVB;
                string _new = value;
                m_orderNoHFVB = _new;
                this.firePropertyChanged("orderNoHFVB", _old, _new);
            }
        }

        /// <summary>
        /// Filled by CalcDSOrderNo from the LD lookup, only when Type is DS13.
        /// </summary>
        public string orderNoLD
        {
            get { return m_orderNoLD; }
            set
            {
                if (value == orderNoLD)
                    return;
                string _old = orderNoLD;
                string _new = value;
                m_orderNoLD = _new;
                this.firePropertyChanged("orderNoLD", _old, _new);
            }
        }

        /// <summary>
        /// Stored and serialized only. clearResults leaves it untouched.
        /// </summary>
        public string FavHFV
        {
            get { return m_favhfv; }
            set
            {
                if (value == FavHFV)
                    return;
                string _old = FavHFV;
                string _new = value;
                m_favhfv = _new;
                this.firePropertyChanged("FavHFV", _old, _new);
            }
        }

        /// <summary>
        /// Same subscription swap as the other measurement properties. The event is raised under
        /// the lowercase name "rmin".
        /// </summary>
        public IMeasurementProperty<SellaVia.Measurement.Linear> Rmin
        {
            get { return m_rmin; }
            set
            {
                if (value == Rmin)
                    return;
                IMeasurementProperty<SellaVia.Measurement.Linear> _old = Rmin;
                IMeasurementProperty<SellaVia.Measurement.Linear> _new = value;
                if (Rmin != null)
                    Rmin.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChanged);
                m_rmin = _new;
                if (Rmin != null)
                    Rmin.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChanged);
                this.firePropertyChanged("rmin", _old, _new);
            }
        }

        /// <summary>
        /// Read-only alias that returns the same object as LoadDws, so a change made through either
        /// one shows in both.
        /// </summary>
        public IMeasurementProperty<SellaVia.Measurement.Pointload> SuctionLoad
        {
            get { return m_loadDws; }
        }

        /// <summary>
        /// Same subscription swap as Frd. Its serialization key is "LiftOffload", spelled with a
        /// lowercase l.
        /// </summary>
        public IMeasurementProperty<SellaVia.Measurement.Pointload> LiftOffLoad
        {
            get { return m_liftoffload; }
            set
            {
                if (value == LiftOffLoad)
                    return;
                IMeasurementProperty<SellaVia.Measurement.Pointload> _old = LiftOffLoad;
                IMeasurementProperty<SellaVia.Measurement.Pointload> _new = value;
                if (LiftOffLoad != null)
                    LiftOffLoad.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChanged);
                m_liftoffload = _new;
                if (LiftOffLoad != null)
                    LiftOffLoad.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChanged);
                this.firePropertyChanged("LiftOffLoad", _old, _new);
            }
        }

        /// <summary>
        /// Computes a kN resistance from the LD key on every read. Exact names map to fixed values,
        /// and two HKZ prefixes map by their first nine characters. Any other key, including "",
        /// gives 0.
        /// </summary>
        public IMeasurementProperty<SellaVia.Measurement.Pointload> LDFrd
        {
            get
            {
                // A new object is built on every access, so writing to the result changes nothing
                // here and subscribers of one result never see another.
                IMeasurementProperty<SellaVia.Measurement.Pointload> lld = new MeasurementProperty<SellaVia.Measurement.Pointload>("LDFrd");
                // Starts at 0 kN so that an unmatched LD leaves a defined zero result.
                lld[SellaVia.Measurement.Pointload.kN] = 0;
                // For example, LD "LD-3.5" gives 5.25 kN, and "LD-A-1.8-16" gives 2.7 kN.
                if (LD == "LD-2.0")
                    lld[SellaVia.Measurement.Pointload.kN] = 3.0;
                else if (LD == "LD-3.5")
                    lld[SellaVia.Measurement.Pointload.kN] = 5.25;
                else if (LD == "LD-6.0")
                    lld[SellaVia.Measurement.Pointload.kN] = 9.0;
                else if (LD == "LD-A-1.8-12")
                    lld[SellaVia.Measurement.Pointload.kN] = 2.7;
                else if (LD == "LD-A-1.8-16")
                    lld[SellaVia.Measurement.Pointload.kN] = 2.7;
                else if (LD == "LD-A-3.5-12")
                    lld[SellaVia.Measurement.Pointload.kN] = 5.25;
                else if (LD == "LD-A-3.5-16")
                    lld[SellaVia.Measurement.Pointload.kN] = 5.25;
                else if (LD == "LD-A-3.5-20")
                    lld[SellaVia.Measurement.Pointload.kN] = 5.25;
                else if (LD == "LD-A-6.0-16")
                    lld[SellaVia.Measurement.Pointload.kN] = 9.0;
                else if (LD == "LD-A-6.0-20")
                    lld[SellaVia.Measurement.Pointload.kN] = 9.0;
                else if (LD.Length > 9 && LD.Substring(0, 9) == "HKZ-28/15")
                    lld[SellaVia.Measurement.Pointload.kN] = 4.9;
                else if (LD.Length > 9 && LD.Substring(0, 9) == "HKZ-38/17")
                    lld[SellaVia.Measurement.Pointload.kN] = 9.8;
                // The HKZ tests need more than nine characters, so the bare key "HKZ-28/15" is not
                // matched and yields 0, while "HKZ-28/15-x" yields 4.9.
                return lld;
            }
        }
        /// <summary>
        /// Sets Frd in kN for HFV elements from the thread group, the value f, the load group (2.5
        /// or 5.0 kN), the adhesive/wood variant and the double-bolt factor. Most groups then scale
        /// the result by fac, some capped at LoadGroup times F_factor, and finally everything is
        /// multiplied by gammaQ. The result is written into the existing Frd object, so each call
        /// multiplies onto freshly set table values, except in the default branch.
        /// </summary>
        public void UpdateHFVFrd(double f, double gammaQ, bool IsdoppelHFV = false, double fac = 1)
        {
            // Returns without touching Frd when Thread is empty or the load group is not exactly
            // 2.5 or 5.0 kN. Because of this check, the zero branches inside the switch are
            // reached only through the f thresholds.
            if (Thread == "" || (LoadGroup[SellaVia.Measurement.Pointload.kN] != 2.5 && LoadGroup[SellaVia.Measurement.Pointload.kN] != 5.0))
                return;
            // Adhesive/wood variants get higher table values in several f ranges below.
            bool isAdheasiveWood = HFV_B == "HFV-B-WB" || HFV_B == "HFV-B-A4";
            double F_factor = IsdoppelHFV ? 1.6 : 1.0; // Bei DoppelHFV ist die Belastbarkeit um 60% höher als bei einem Bolze
            // Thread codes are grouped by exact string. Each group has its own f thresholds and
            // capping rule.
            switch (Thread)
            {
                // This group ignores f and fac. Frd equals the load group times F_factor, for
                // example 5.0 kN doubled gives 8.0, before gammaQ is applied.
                case "8/3/4":
                case "2/3/4":
                case "2/3/8":
                case "2/-/7":
                    if (LoadGroup[SellaVia.Measurement.Pointload.kN] == 2.5)
                        Frd[SellaVia.Measurement.Pointload.kN] = 2.5 * F_factor;
                    else if (LoadGroup[SellaVia.Measurement.Pointload.kN] == 5.0)
                        Frd[SellaVia.Measurement.Pointload.kN] = 5.0 * F_factor;
                    else
                        Frd[SellaVia.Measurement.Pointload.kN] = 0;
                    break;

                // Thresholds are tested from the top down, so f 125 takes the 120 band, and f
                // below 80 gives 0.
                case "1/3/4":
                case "1/3/9":
                case "1/3/5":
                case "1/3/8":
                case "1/-/7":
                    // At 140 or more, a 2.5 kN group keeps its full value, while 5.0 kN drops to
                    // 4.4 (adhesive) or 3.2 (otherwise).
                    if (f >= 140)
                    {
                        if (LoadGroup[SellaVia.Measurement.Pointload.kN] == 2.5)
                            Frd[SellaVia.Measurement.Pointload.kN] = 2.5 * F_factor;
                        else if (LoadGroup[SellaVia.Measurement.Pointload.kN] == 5.0)
                        {
                            if (isAdheasiveWood)
                                Frd[SellaVia.Measurement.Pointload.kN] = 4.4 * F_factor;
                            else
                                Frd[SellaVia.Measurement.Pointload.kN] = 3.2 * F_factor;
                        }
                        else
                            Frd[SellaVia.Measurement.Pointload.kN] = 0;
                    }
                    else if (f >= 120)
                    {
                        if (LoadGroup[SellaVia.Measurement.Pointload.kN] == 2.5)
                        {
                            if (isAdheasiveWood)
                                Frd[SellaVia.Measurement.Pointload.kN] = 2.5 * F_factor;
                            else
                                Frd[SellaVia.Measurement.Pointload.kN] = 2.4 * F_factor;
                        }
                        else if (LoadGroup[SellaVia.Measurement.Pointload.kN] == 5.0)
                        {
                            if (isAdheasiveWood)
                                Frd[SellaVia.Measurement.Pointload.kN] = 3.5 * F_factor;
                            else
                                Frd[SellaVia.Measurement.Pointload.kN] = 2.4 * F_factor;
                        }
                        else
                            Frd[SellaVia.Measurement.Pointload.kN] = 0;
                    }
                    else if (f >= 100)
                    {
                        if (LoadGroup[SellaVia.Measurement.Pointload.kN] == 2.5)
                        {
                            if (isAdheasiveWood)
                                Frd[SellaVia.Measurement.Pointload.kN] = 2.5 * F_factor;
                            else
                                Frd[SellaVia.Measurement.Pointload.kN] = 1.7 * F_factor;
                        }
                        else if (LoadGroup[SellaVia.Measurement.Pointload.kN] == 5.0)
                        {
                            if (isAdheasiveWood)
                                Frd[SellaVia.Measurement.Pointload.kN] = 2.7 * F_factor;
                            else
                                Frd[SellaVia.Measurement.Pointload.kN] = 1.7 * F_factor;
                        }
                        else
                            Frd[SellaVia.Measurement.Pointload.kN] = 0;
                    }
                    else if (f >= 80)
                    {
                        if (LoadGroup[SellaVia.Measurement.Pointload.kN] == 2.5)
                        {
                            if (isAdheasiveWood)
                                Frd[SellaVia.Measurement.Pointload.kN] = 1.8 * F_factor;
                            else
                                Frd[SellaVia.Measurement.Pointload.kN] = 1.0 * F_factor;
                        }
                        else if (LoadGroup[SellaVia.Measurement.Pointload.kN] == 5.0)
                        {
                            if (isAdheasiveWood)
                                Frd[SellaVia.Measurement.Pointload.kN] = 1.9 * F_factor;
                            else
                                Frd[SellaVia.Measurement.Pointload.kN] = 1.0 * F_factor;
                        }
                        else
                            Frd[SellaVia.Measurement.Pointload.kN] = 0;
                    }
                    else
                        Frd[SellaVia.Measurement.Pointload.kN] = 0;

                    // Three of these threads are capped at the load group times F_factor after
                    // scaling by fac. Example: "1/3/4", f 125, 5.0 kN, not adhesive, single bolt,
                    // fac 2 gives min(4.8, 5.0) = 4.8. "1/3/9" and "1/3/5" are only scaled by fac.
                    if (Thread == "1/3/4" || Thread == "1/3/8" || Thread == "1/-/7")
                        Frd[SellaVia.Measurement.Pointload.kN] = Math.Min(Frd[SellaVia.Measurement.Pointload.kN] * fac, LoadGroup[SellaVia.Measurement.Pointload.kN] * F_factor);
                    else
                        Frd[SellaVia.Measurement.Pointload.kN] *= fac;
                    break;

                // From f 120 up, this group reaches the full load group. Below that, adhesive
                // variants keep higher values, and below 80 the result is 0.
                case "5/3/4":
                case "2/3/5":
                    if (f >= 120)
                    {
                        if (LoadGroup[SellaVia.Measurement.Pointload.kN] == 2.5)
                        {
                            Frd[SellaVia.Measurement.Pointload.kN] = 2.5 * F_factor;
                        }
                        else if (LoadGroup[SellaVia.Measurement.Pointload.kN] == 5.0)
                        {
                            Frd[SellaVia.Measurement.Pointload.kN] = 5.0 * F_factor;
                        }
                        else
                            Frd[SellaVia.Measurement.Pointload.kN] = 0;
                    }
                    else if (f >= 100)
                    {
                        if (LoadGroup[SellaVia.Measurement.Pointload.kN] == 2.5)
                        {
                            if (isAdheasiveWood)
                                Frd[SellaVia.Measurement.Pointload.kN] = 2.5 * F_factor;
                            else
                                Frd[SellaVia.Measurement.Pointload.kN] = 2.2 * F_factor;
                        }
                        else if (LoadGroup[SellaVia.Measurement.Pointload.kN] == 5.0)
                        {
                            if (isAdheasiveWood)
                                Frd[SellaVia.Measurement.Pointload.kN] = 4.5 * F_factor;
                            else
                                Frd[SellaVia.Measurement.Pointload.kN] = 2.4 * F_factor;
                        }
                        else
                            Frd[SellaVia.Measurement.Pointload.kN] = 0;
                    }
                    else if (f >= 80)
                    {
                        if (LoadGroup[SellaVia.Measurement.Pointload.kN] == 2.5)
                        {
                            if (isAdheasiveWood)
                                Frd[SellaVia.Measurement.Pointload.kN] = 2.5 * F_factor;
                            else
                                Frd[SellaVia.Measurement.Pointload.kN] = 1.6 * F_factor;
                        }
                        else if (LoadGroup[SellaVia.Measurement.Pointload.kN] == 5.0)
                        {
                            if (isAdheasiveWood)
                                Frd[SellaVia.Measurement.Pointload.kN] = 3.7 * F_factor;
                            else
                                Frd[SellaVia.Measurement.Pointload.kN] = 1.7 * F_factor;
                        }
                        else
                            Frd[SellaVia.Measurement.Pointload.kN] = 0;
                    }
                    else
                        Frd[SellaVia.Measurement.Pointload.kN] = 0;
                    // Every thread in this group is capped at the load group times F_factor. With
                    // fac 1 this only matters if a table value exceeds the group, which none here
                    // do.
                    Frd[SellaVia.Measurement.Pointload.kN] = Math.Min(Frd[SellaVia.Measurement.Pointload.kN] * fac, LoadGroup[SellaVia.Measurement.Pointload.kN] * F_factor);
                    break;

                // Non-adhesive values depend on the thread within the group: "5/3/9" has its own
                // lower numbers, while "2/3/9" and "8/3/9" share the last else values.
                case "5/3/9":
                case "2/3/9":
                case "8/3/9":
                    if (f >= 120)
                    {
                        if (LoadGroup[SellaVia.Measurement.Pointload.kN] == 2.5)
                        {
                            Frd[SellaVia.Measurement.Pointload.kN] = 2.5 * F_factor;
                        }
                        else if (LoadGroup[SellaVia.Measurement.Pointload.kN] == 5.0)
                        {
                            Frd[SellaVia.Measurement.Pointload.kN] = 5.0 * F_factor;
                        }
                        else
                            Frd[SellaVia.Measurement.Pointload.kN] = 0;
                    }
                    else if (f >= 100)
                    {
                        if (LoadGroup[SellaVia.Measurement.Pointload.kN] == 2.5)
                        {
                            // Starts at the full 2.5 value. The following if only lowers it for
                            // the non-adhesive "5/3/9", so the other threads keep 2.5 times
                            // F_factor.
                            Frd[SellaVia.Measurement.Pointload.kN] = 2.5 * F_factor;
                            if (isAdheasiveWood)
                                Frd[SellaVia.Measurement.Pointload.kN] = 2.5 * F_factor;
                            else if (Thread == "5/3/9")
                                Frd[SellaVia.Measurement.Pointload.kN] = 2.2 * F_factor;
                        }
                        else if (LoadGroup[SellaVia.Measurement.Pointload.kN] == 5.0)
                        {
                            if (isAdheasiveWood)
                                Frd[SellaVia.Measurement.Pointload.kN] = 4.1 * F_factor;
                            else if (Thread == "5/3/9")
                                Frd[SellaVia.Measurement.Pointload.kN] = 2.4 * F_factor;
                            else
                                Frd[SellaVia.Measurement.Pointload.kN] = 2.5 * F_factor;
                        }
                        else
                            Frd[SellaVia.Measurement.Pointload.kN] = 0;
                    }
                    else if (f >= 80)
                    {
                        if (LoadGroup[SellaVia.Measurement.Pointload.kN] == 2.5)
                        {
                            if (isAdheasiveWood)
                                Frd[SellaVia.Measurement.Pointload.kN] = 2.5 * F_factor;
                            else if (Thread == "5/3/9")
                                Frd[SellaVia.Measurement.Pointload.kN] = 1.6 * F_factor;
                            else
                                Frd[SellaVia.Measurement.Pointload.kN] = 1.8 * F_factor;
                        }
                        else if (LoadGroup[SellaVia.Measurement.Pointload.kN] == 5.0)
                        {
                            if (isAdheasiveWood)
                                Frd[SellaVia.Measurement.Pointload.kN] = 3.3 * F_factor;
                            else if (Thread == "5/3/9")
                                Frd[SellaVia.Measurement.Pointload.kN] = 1.7 * F_factor;
                            else
                                Frd[SellaVia.Measurement.Pointload.kN] = 1.8 * F_factor;
                        }
                        else
                            Frd[SellaVia.Measurement.Pointload.kN] = 0;
                    }
                    else
                        Frd[SellaVia.Measurement.Pointload.kN] = 0;
                    // "2/3/9" and "8/3/9" are capped at the load group times F_factor, while
                    // "5/3/9" is only scaled by fac.
                    if (Thread == "2/3/9" || Thread == "8/3/9")
                        Frd[SellaVia.Measurement.Pointload.kN] = Math.Min(Frd[SellaVia.Measurement.Pointload.kN] * fac, LoadGroup[SellaVia.Measurement.Pointload.kN] * F_factor);
                    else
                        Frd[SellaVia.Measurement.Pointload.kN] *= fac;
                    break;

                // An unlisted thread leaves Frd as it was, and the gammaQ step below still
                // multiplies that existing value.
                default: break;
            }
            // Applied after every branch. Example: Frd 2.4 kN with gammaQ 1.5 gives 3.6 kN.
            Frd[SellaVia.Measurement.Pointload.kN] *= gammaQ;
        }
        /// <summary>
        /// Sets Length for DS types from the cavity rounded to a multiple of 20 plus a thread
        /// allowance. It returns false and leaves Length unchanged for every other type.
        /// </summary>
        public bool CalcDSLength()
        {
            // Only the six DS variants continue. DS30 and DS35 take the default allowances, with
            // no type adjustment.
            if (Type != EHorizontalAnchorType.DS13 && Type != EHorizontalAnchorType.DS13_SL30 && Type != EHorizontalAnchorType.DS18 && Type != EHorizontalAnchorType.DS25 && Type != EHorizontalAnchorType.DS30 && Type != EHorizontalAnchorType.DS35)
                return false;
            // Threads not listed, including "", add nothing, so Length is just the rounded cavity.
            double addlength = 0;
            switch (Thread)
            {
                case "10":
                    addlength = 30.0;
                    break;
                case "12":
                    addlength = 32.0;
                    break;
                case "16":
                    addlength = 35.0;
                    break;
                case "20":
                    addlength = 40.0;
                    break;
                case "24":
                case "27":
                case "30":
                    addlength = 45.0;
                    break;
            }
            // DS18 adds 20 to the thread allowance. DS13_SL30 discards the thread allowance
            // entirely and uses -28.
            switch (Type)
            {
                case EHorizontalAnchorType.DS18:
                    addlength += 20.0;
                    break;
                case Contracts.EHorizontalAnchorType.DS13_SL30:
                    // Assignment, not +=, so for DS13_SL30 the thread has no effect: Cavity 120
                    // gives a Length of 92.
                    addlength = -28.0;
                    break;
            }

            // Rounds to the nearest 20, with halves going up: Cavity 130 gives 6.5, which rounds
            // to 7 and yields 140, while 129 gives 6.45, which rounds to 6 and yields 120.
            double cavityLen = Math.Round(Cavity / 20.0, 0, MidpointRounding.AwayFromZero) * 20.0;
            // Example: DS13, Thread "16", Cavity 130 gives 140 + 35 = 175. As DS18 the result
            // would be 140 + 55 = 195.
            Length = cavityLen + addlength;
            return true;
        }
        /// <summary>
        /// Builds a table key from Name, the cavity and sb_f, both printed with no decimals, then
        /// adds a suffix or replaces the key depending on LD, type, thread and HFV_B. The branches
        /// are tested in order, so an LD/HKZ value wins over the HFV cases.
        /// </summary>
        public string DTKey(double sb_f)
        {
            // Example: Name "DS-13-16-120", Cavity 120 and sb_f 150 give "DS-13-16-120_120_150".
            string dtKey = Name + String.Format("_{0:F0}_{1:F0}", Cavity, sb_f);
            // An LD starting with "LD" or "HKZ" appends "_" + LD + "_" + Fix2, for example
            // "..._LD-3.5_" when Fix2 is empty.
            if (LD.StartsWith("LD") || LD.StartsWith("HKZ"))
                dtKey += "_" + LD + "_" + Fix2;
            else if (Type == EHorizontalAnchorType.HFV && Thread.Contains("SL30x2"))
                dtKey = String.Format("HFV-SL30x2_{0:F0}_{1:F0}", Cavity, sb_f);
            else if (Type == EHorizontalAnchorType.HFV && (Thread.Contains("1") || Thread.Contains("5") || Thread.Contains("9")) && (HFV_B == "HFV-B-WB" || HFV_B == "HFV-B-A4"))
                dtKey += "_" + HFV_B;
            // The doubled-SL30 HFV branch returns a fixed "HFV-SL30x2_cavity_f" form and drops
            // Name. The adhesive HFV branch appends "_" plus the HFV_B value.
            return dtKey;
        }
        /// <summary>
        /// Writes every persisted field under the key read back by the protected constructor.
        /// Measurement objects are stored as object graphs rather than numbers.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Records the runtime type, so a derived class is restored as that class and needs its
            // own serialization constructor with this signature.
            info.SetType(this.GetType());
            info.AddValue("type", Type);
            info.AddValue("kat", Kat);
            info.AddValue("x", x);
            info.AddValue("y", y);
            info.AddValue("refPt", refPt);
            info.AddValue("loadgroup", LoadGroup);
            info.AddValue("frd", Frd);
            info.AddValue("thread", Thread);
            info.AddValue("material", Material);
            info.AddValue("designation", Designation);
            info.AddValue("cavity", Cavity);
            info.AddValue("length", Length);
            info.AddValue("loadDg", LoadDg);
            info.AddValue("loadDwd", LoadDwd);
            info.AddValue("loadDws", LoadDws);
            info.AddValue("ld", LD);
            info.AddValue("orderNo", orderNo);
            info.AddValue("rmin", Rmin);
            info.AddValue("hfv_b", HFV_B);
            info.AddValue("fix1", Fix1);
            info.AddValue("fix2", Fix2);
            info.AddValue("LiftOffload", LiftOffLoad);
            info.AddValue("orderNoHFVB", orderNoHFVB);
            info.AddValue("orderNoLD", orderNoLD);
            info.AddValue("favhfv", FavHFV);
            info.AddValue("zrd", Zrd);
            info.AddValue("nrdc", Nrdc);
            info.AddValue("nrdg", Nrdg);
            info.AddValue("nrdw", Nrdw);
        }
        /// <summary>
        /// Writes a flat &lt;SpacerBolt&gt; element with one value entry per field. Lengths are
        /// written in cm and loads in N, each with at most two decimals, for example 2.5 kN becomes
        /// "2500". Equals compares these strings, so the output also acts as an identity key.
        /// </summary>
        public virtual string GetXMLValues()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<SpacerBolt>");
            sb.Append(SellaVia.XML.ValueString("type", m_type.ToString()));
            sb.Append(SellaVia.XML.ValueString("kat", m_kat.ToString()));
            // Reads the coordinate objects directly, so x and y must be non-null when this is
            // called.
            sb.Append(SellaVia.XML.ValueString("x", m_x[Linear.cm].ToString("0.##")));
            sb.Append(SellaVia.XML.ValueString("y", m_y[Linear.cm].ToString("0.##")));
            sb.Append(SellaVia.XML.ValueString("refPt", m_refPt.ToString()));
            // Loads are written in N, not kN. SetXMLValues reads them back in N, so the two must
            // keep the same unit.
            sb.Append(SellaVia.XML.ValueString("loadgroup", m_loadgroup[Pointload.N].ToString("0.##")));
            sb.Append(SellaVia.XML.ValueString("frd", m_frd[Pointload.N].ToString("0.##")));
            sb.Append(SellaVia.XML.ValueString("thread", m_thread));
            sb.Append(SellaVia.XML.ValueString("material", m_material));
            sb.Append(SellaVia.XML.ValueString("designation", m_designation));
            sb.Append(SellaVia.XML.ValueString("cavity", m_cavity.ToString("0.##")));
            sb.Append(SellaVia.XML.ValueString("length", m_length.ToString("0.##")));
            sb.Append(SellaVia.XML.ValueString("loadDg", m_loadDg[Pointload.N].ToString("0.##")));
            sb.Append(SellaVia.XML.ValueString("loadDwd", m_loadDwd[Pointload.N].ToString("0.##")));
            sb.Append(SellaVia.XML.ValueString("loadDws", m_loadDws[Pointload.N].ToString("0.##")));
            sb.Append(SellaVia.XML.ValueString("ld", m_ld));
            sb.Append(SellaVia.XML.ValueString("orderNo", m_orderNo));
            sb.Append(SellaVia.XML.ValueString("rmin", m_rmin[Linear.cm].ToString("0.##")));
            sb.Append(SellaVia.XML.ValueString("hfv_b", m_hfv_b));
            sb.Append(SellaVia.XML.ValueString("fix1", m_fix1));
            sb.Append(SellaVia.XML.ValueString("fix2", m_fix2));
            sb.Append(SellaVia.XML.ValueString("LiftOffload", m_liftoffload[Pointload.N].ToString("0.##")));
            sb.Append(SellaVia.XML.ValueString("orderNoHFVB", m_orderNoHFVB));
            sb.Append(SellaVia.XML.ValueString("orderNoLD", m_orderNoLD));
            sb.Append(SellaVia.XML.ValueString("favhfv", m_favhfv));
            sb.Append(SellaVia.XML.ValueString("zrd", m_zrd[Pointload.N].ToString("0.##")));
            sb.Append(SellaVia.XML.ValueString("nrdc", m_nrdc[Pointload.N].ToString("0.##")));
            sb.Append(SellaVia.XML.ValueString("nrdg", m_nrdg[Pointload.N].ToString("0.##")));
            sb.Append(SellaVia.XML.ValueString("nrdw", m_nrdw[Pointload.N].ToString("0.##")));
            // Derived classes add their own elements here, just inside the closing tag.
            sb.Append(appendString());
            sb.Append("</SpacerBolt>");
            return sb.ToString();
        }
        /// <summary>
        /// Restores fields from a &lt;SpacerBolt&gt; node and then lets derived classes read their
        /// own part through xmlValues. A null node or a node with another name is ignored. Missing
        /// child elements fall back to the defaults passed here.
        /// </summary>
        public virtual void SetXMLValues(XmlNode xmlNode)
        {
            if (xmlNode == null)
                return;
            // Name check keeps a node of another element type from overwriting this object with
            // defaults.
            if (xmlNode.Name != "SpacerBolt")
                return;
            // Writes fields directly, so no property-change events fire during loading.
            m_type = SellaVia.XML.ParseEnum<Contracts.EHorizontalAnchorType>(xmlNode.SelectSingleNode("type"), "value", default(Contracts.EHorizontalAnchorType));
            m_kat = SellaVia.XML.ParseEnum<Contracts.ESuportArt>(xmlNode.SelectSingleNode("kat"), "value", default(Contracts.ESuportArt));
            m_x[Linear.cm] = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("x"), "value", 0.0);
            m_y[Linear.cm] = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("y"), "value", 0.0);
            // A missing refPt falls back to Center, not the Zero that the constructor uses.
            m_refPt = SellaVia.XML.ParseEnum<Contracts.EBasePt>(xmlNode.SelectSingleNode("refPt"), "value", Contracts.EBasePt.Center);
            m_loadgroup[Pointload.N] = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("loadgroup"), "value", 0.0);
            m_frd[Pointload.N] = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("frd"), "value", 0.0);
            m_thread = SellaVia.XML.GetAttributes<string>(xmlNode.SelectSingleNode("thread"), "value", "");
            m_material = SellaVia.XML.GetAttributes<string>(xmlNode.SelectSingleNode("material"), "value", "");
            m_designation = SellaVia.XML.GetAttributes<string>(xmlNode.SelectSingleNode("designation"), "value", "");
            // A missing cavity falls back to 120, matching the constructor default.
            m_cavity = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("cavity"), "value", 120.0);
            m_length = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("length"), "value", 0.0);
            m_loadDg[Pointload.N] = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("loadDg"), "value", 0.0);
            m_loadDwd[Pointload.N] = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("loadDwd"), "value", 0.0);
            m_loadDws[Pointload.N] = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("loadDws"), "value", 0.0);
            m_ld = SellaVia.XML.GetAttributes<string>(xmlNode.SelectSingleNode("ld"), "value", "");
            m_orderNo = SellaVia.XML.GetAttributes<string>(xmlNode.SelectSingleNode("orderNo"), "value", "");
            m_rmin[Linear.cm] = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("rmin"), "value", 0.0);
            m_hfv_b = SellaVia.XML.GetAttributes<string>(xmlNode.SelectSingleNode("hfv_b"), "value", "");
            m_fix1 = SellaVia.XML.GetAttributes<string>(xmlNode.SelectSingleNode("fix1"), "value", "");
            m_fix2 = SellaVia.XML.GetAttributes<string>(xmlNode.SelectSingleNode("fix2"), "value", "");
            m_liftoffload[Pointload.N] = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("LiftOffload"), "value", 0.0);
            m_orderNoHFVB = SellaVia.XML.GetAttributes<string>(xmlNode.SelectSingleNode("orderNoHFVB"), "value", "");
            m_orderNoLD = SellaVia.XML.GetAttributes<string>(xmlNode.SelectSingleNode("orderNoLD"), "value", "");
            m_favhfv = SellaVia.XML.GetAttributes<string>(xmlNode.SelectSingleNode("favhfv"), "value", "");
            m_zrd[Pointload.N] = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("zrd"), "value", 0.0);
            m_nrdc[Pointload.N] = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("nrdc"), "value", 0.0);
            m_nrdg[Pointload.N] = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("nrdg"), "value", 0.0);
            m_nrdw[Pointload.N] = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("nrdw"), "value", 0.0);
            // Runs last, after all base fields are loaded, so a derived override can rely on them.
            xmlValues(xmlNode);
        }
        /// <summary>
        /// Value comparison through the XML text: two bolts are equal when GetXMLValues gives
        /// identical strings. Null yields false. A non-null argument must also implement
        /// IDataXMLValues, because it is cast to that interface.
        /// </summary>
        public bool Equals(ISpacerBolt obj)
        {
            if (obj == null)
                return false;
            // Only the fields that GetXMLValues writes take part, and values are compared after
            // rounding to two decimals in cm or N.
            return string.Equals(this.GetXMLValues(), ((SellaVia.Data.IDataXMLValues)obj).GetXMLValues());
        }
        /// <summary>
        /// Hook for derived classes. Its text is inserted before the closing tag, and the base adds
        /// nothing.
        /// </summary>
        protected virtual string appendString()
        {
            return string.Empty;
        }
        /// <summary>
        /// Hook for derived classes, called at the end of SetXMLValues with the same node. The base
        /// reads nothing.
        /// </summary>
        protected virtual void xmlValues(XmlNode xmlNode)
        {
        }
        /// <summary>
        /// Handler attached to the measurement objects. It passes the inner event's property name
        /// and arguments on as this object's event, so listeners see the measurement's property
        /// name rather than "Frd" or "x".
        /// </summary>
        protected void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            firePropertyChanged(e.PropertyName, e);
        }

        /// <summary>
        /// Resets loads, strings, length and order numbers to zero or empty through the fields, so
        /// no change events are raised. Type, Kat, coordinates, reference point, cavity, HFV_B and
        /// FavHFV are kept.
        /// </summary>
        public void clearResults()
        {
            // Values are cleared inside the existing measurement objects, so subscriptions made
            // through the setters stay in place.
            m_loadgroup[Pointload.N] = 0;
            m_frd[Pointload.N] = 0;
            m_zrd[Pointload.N] = 0;
            m_nrdc[Pointload.N] = 0;
            m_nrdg[Pointload.N] = 0;
            m_nrdw[Pointload.N] = 0;
            m_thread = "";
            m_material = "";
            m_designation = "";
            m_length = 0;
            m_loadDg[Pointload.N] = 0;
            m_loadDwd[Pointload.N] = 0;
            m_loadDws[Pointload.N] = 0;
            m_ld = "";
            m_orderNo = "";
            m_rmin[Linear.cm] = 0;
            m_fix1 = "";
            m_fix2 = "";
            m_liftoffload[Pointload.N] = 0;
            m_orderNoHFVB = "";
            m_orderNoLD = "";
        }
        /// <summary>
        /// Doubles each double quote, because the key is placed inside a double-quoted literal in
        /// the lookup query. For example, a key containing "a" becomes ""a"". Null stays null.
        /// </summary>
        private static string quoteKey(string value)
        {
            return value == null ? null : value.Replace("\"", "\"\"");
        }
        /// <summary>
        /// Looks up order numbers in TAB_ORDERNO: first the element key, then HFV_B for HFV types
        /// and LD for DS13. It returns true only when every required lookup finds a row. Each value
        /// is stored through its setter as soon as it is found, so a later failing lookup still
        /// leaves the earlier order numbers set.
        /// </summary>
        public bool CalcDSOrderNo(IDataBaseService DataBaseService)
        {
            try
            {
                string keyName = Name;
                // For DS13, DS18, DS25 and DS13_SL30 the key uses the cavity rounded to a multiple
                // of 20 instead of Name, so Cavity 130 looks up "DS-13-16-140" while Name shows
                // "DS-13-16-130". DS30 and DS35 use Name.
                if ((Type == EHorizontalAnchorType.DS13 || Type == EHorizontalAnchorType.DS18 || Type == EHorizontalAnchorType.DS25) || Type == EHorizontalAnchorType.DS13_SL30)
                {
                    // Same rounding to the nearest 20, with halves going up, as in CalcDSLength,
                    // so the key matches the rounded cavity behind the computed length.
                    double cavityLen = Math.Round(Cavity / 20.0, 0, MidpointRounding.AwayFromZero) * 20.0;
                    keyName = String.Format("{0}-{1}-{2}", TypeStr, Thread, cavityLen);
                }
                // The query text is built by formatting, with the key wrapped in double quotes
                // after quoteKey has doubled any embedded quotes.
                string s = String.Format(@"select * from TAB_ORDERNO where KeyName = ""{0}""", quoteKey(keyName));
                System.Data.DataTable dt = DataBaseService.readDataTable(s, "TAB_ORDERNO");
                // A null table is turned into an exception, which the catch below logs before
                // returning false.
                if (dt == null)
                    throw new ApplicationException("OrderNo data access failed!");
                // No match returns false and leaves orderNo unchanged.
                if (dt.Rows.Count == 0)
                    return false;
                System.Data.DataRow dr = dt.Rows[0];
                // Only the first row is used when several share the key. A non-string OrderNo
                // value throws a cast exception, which also ends in the catch.
                orderNo = (string)dr["OrderNo"];

                // The adhesive/base part has its own order number. A missing row returns false
                // even though orderNo has already been set.
                if (HFV_B != "" && Type == EHorizontalAnchorType.HFV)
                {
                    s = String.Format(@"select * from TAB_ORDERNO where KeyName = ""{0}""", quoteKey(HFV_B));
                    dt = DataBaseService.readDataTable(s, "TAB_ORDERNO");
                    if (dt == null)
                        throw new ApplicationException("OrderNo data access failed!");
                    if (dt.Rows.Count == 0)
                        return false;
                    dr = dt.Rows[0];
                    orderNoHFVB = (string)dr["OrderNo"];
                }

                // Only plain DS13 looks up LD. DS13_SL30 and the other types skip this step even
                // when LD is set.
                if (LD != "" && Type == EHorizontalAnchorType.DS13)
                {
                    s = String.Format(@"select * from TAB_ORDERNO where KeyName = ""{0}""", quoteKey(LD));
                    dt = DataBaseService.readDataTable(s, "TAB_ORDERNO");
                    if (dt == null)
                        throw new ApplicationException("OrderNo data access failed!");
                    if (dt.Rows.Count == 0)
                        return false;
                    dr = dt.Rows[0];
                    orderNoLD = (string)dr["OrderNo"];
                }
                // Reached only when every lookup required for this type found a row.
                return true;
            }
            catch (Exception ex)
            {
                // Every exception, including the data-access failures thrown above, is written to
                // the trace output and reported as false instead of being passed to the caller.
                Trace.WriteLine(string.Format("Unexpected Exception in CalcDSOrderNo: {0}", ex.Message));
                return false;
            }
        }
    }
}
