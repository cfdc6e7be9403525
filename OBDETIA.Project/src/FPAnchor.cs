/*
 * Holds the inputs and computed results of one anchor, picks its load class and geometry in
 * Initialize, and keeps the same values in step across change notification, binary serialization
 * and an XML string. Nested measurement objects report their own changes, and the setters route
 * these through OnPropertyChanged so that listeners on the anchor hear them. Initialize writes its
 * results through the public properties and may call itself again after raising the class.
 * clearResults and SetXMLValues write fields directly and raise nothing. Name, NameWithLB, DTKey
 * and getComponetOrderNo read the LoadGroup, orderNo and hx that Initialize leaves behind.
 */
using OBDETIA.Contracts;
using OBDETIA.Services;
using SellaVia.Data;
using SellaVia.Measurement;
using System;
using System.Data;
using System.Xml;
using System.Text;
using System.Runtime.Serialization;

namespace OBDETIA.Project
{
    /// <summary>
    /// Describes one facade-panel anchor. Initialize picks the load class and fills in the derived
    /// sizes. The values round-trip through ISerializable (GetObjectData and the protected
    /// constructor) and through GetXMLValues/SetXMLValues, so a new field has to be added to all
    /// four.
    /// </summary>
    [Serializable()]
    class FPAnchor : NotifyPropertyChanged, IFPAnchor, ISerializable
    {
        #region private variables

        /// <summary>
        /// Drives the type-specific branches in Initialize, getComponetOrderNo, CalculateSzOf5AZ,
        /// DTKey and IsTypeSL30. It holds the enum's default value until a constructor or
        /// SetXMLValues assigns it. SetXMLValues falls back to EAnchorType.None when the child
        /// element is missing, while the public constructor starts at OBDETIA_3, so a loaded anchor
        /// without that element takes no type-specific branch.
        /// </summary>
        private EAnchorType m_fpatype;
        /// <summary>
        /// Position in x. The SL30 path of Initialize reads it in mm as rand = x − 100, and
        /// GetXMLValues stores it in cm. The null initializer is replaced by both constructors.
        /// GetXMLValues, SetXMLValues and clearResults index into this object without a null test,
        /// so it has to exist before any of them runs.
        /// </summary>
        private IMeasurementProperty<Linear> m_x = null;
        /// <summary>
        /// Position in y. The SL30 path of Initialize reads it in mm as ev = y + 40, and DTKey
        /// prints it rounded to whole mm. Like x, it is stored in cm in the XML form and read back
        /// in cm.
        /// </summary>
        private IMeasurementProperty<Linear> m_y = null;
        /// <summary>
        /// Three defaults meet here. This initializer gives Left, the public constructor sets
        /// Right, and SetXMLValues falls back to Left. No calculation in this class reads the
        /// value; it only round-trips through serialization and XML.
        /// </summary>
        private EBasePt m_refPt = EBasePt.Left;
        /// <summary>
        /// Load class in kN. On entry to Initialize it acts as a lower bound for the class. The run
        /// then overwrites it with the chosen class and may raise it one step before calling itself
        /// again. clearResults sets it to 0.
        /// </summary>
        private IMeasurementProperty<Pointload> m_loadgroup;
        private IMeasurementProperty<Pointload> m_fvrd;
        /// <summary>
        /// Decides whether Initialize keeps the hx the user entered or replaces it with the
        /// computed length. clearResults also reads it and zeroes hx only when it is false.
        /// SetXMLValues falls back to false when the element is missing.
        /// </summary>
        private bool m_bSpecialLength;
        private IMeasurementProperty<Linear> m_hx = null;
        /// <summary>
        /// Angle in degrees. During one Initialize run it may be written several times: to the
        /// nominal angle, then to the real angle from the rounded hx, then to the special-length
        /// angle, and finally to 0 when no class fits. Each write goes through Alpha and raises its
        /// own event.
        /// </summary>
        private double m_alpha;
        private string m_thread;
        /// <summary>
        /// Cavity in mm. The value 120 is the default in both the constructor and the XML fallback.
        /// Initialize keeps a separate band for exactly 120, so a default anchor lands in that
        /// band, and a cavity such as 120.5 falls into the band above it.
        /// </summary>
        private double m_cavity;
        /// <summary>
        /// Design load. Initialize reads it in kN, rounds it to two decimals and never writes it
        /// back. clearResults sets it to 0 through the N unit, and XML stores it in N.
        /// </summary>
        private IMeasurementProperty<Pointload> m_loadFv;
        private IMeasurementProperty<Linear> m_brmin = null;
        private IMeasurementProperty<Linear> m_crmin = null;
        private IMeasurementProperty<Linear> m_fmin = null;
        /// <summary>
        /// Accessory label text. Initialize overwrites both labels in whichever class branch it
        /// takes, so the constructor defaults only last until the first run that selects a class.
        /// They are free text and are never parsed.
        /// </summary>
        private string m_ebug = null;
        private string m_rbug = null;
        /// <summary>
        /// Hardware length z and width w in mm. Initialize sets both per class, and XML stores them
        /// in cm, so a value such as 107 mm is written as 10.7.
        /// </summary>
        private IMeasurementProperty<Linear> m_z = null;
        private IMeasurementProperty<Linear> m_w = null;
        /// <summary>
        /// Only the setter, the XML round-trip, serialization and clearResults touch this value.
        /// Initialize never chooses it. The constructor starts at Concrete, and clearResults sets
        /// it to Szilla for the OBDETIA3 types.
        /// </summary>
        private EFixingArt m_fixingType;
        /// <summary>
        /// Printed as the last part of DTKey. An empty value leaves the key ending in an
        /// underscore, and two anchors that differ only here get different keys.
        /// </summary>
        private string m_fixingThread;
        /// <summary>
        /// Initialize assigns the 9-character prefix for the type, or "" for a type it does not
        /// list. getComponetOrderNo then builds the component numbers from this prefix and cuts it
        /// back to 9 characters, so a longer stored value loses its tail there.
        /// </summary>
        private string m_orderNo;
        /// <summary>
        /// Length in mm for the A types. Initialize sets it per class for 5A. For 5AZ,
        /// CalculateSzOf5AZ may replace it with a listed value. DTKey prints it only for 5A and
        /// 5AZ.
        /// </summary>
        private IMeasurementProperty<Linear> m_ar = null;
        /// <summary>
        /// Length in mm for the Z types. It is set per class for 5Z and looked up from ar for 5AZ.
        /// DTKey prints it only for 5Z and 5AZ.
        /// </summary>
        private IMeasurementProperty<Linear> m_sz = null;
        /// <summary>
        /// No calculation in this class sets zopt. It is only stored, serialized, written to XML in
        /// mm and cleared.
        /// </summary>
        private IMeasurementProperty<Linear> m_zopt = null;
        /// <summary>
        /// Printed in whole mm by NameWithLB when lb is "SK". Apart from that it is only stored,
        /// serialized and cleared here.
        /// </summary>
        private IMeasurementProperty<Linear> m_zsel = null;
        /// <summary>
        /// Suffix printed in brackets by NameWithLB. The value "SK" switches that name to the
        /// variant that also prints zsel.
        /// </summary>
        private string m_lb = null;
        /// <summary>
        /// Nominal angle in degrees, readable from outside only through AlphaN. The constructor and
        /// the XML fallback start it at 25. clearResults leaves it at 0, and every Initialize run
        /// starts it from 0 before searching its tables.
        /// </summary>
        private double m_alphaN;
        /// <summary>
        /// Reduction factor behind FactorK. It starts at 1. Initialize sets it while checking
        /// capacity, except when the SL30 angle falls outside 25–45°, which returns before any
        /// value is stored. clearResults leaves it as it was.
        /// </summary>
        private double m_k;

        #endregion

        #region constructor

        /// <summary>
        /// Defaults for a new anchor. The setters are used for the typed measurement fields so that
        /// each one gets hooked to OnPropertyChanged. Fields assigned directly here, such as
        /// m_loadFv or m_brmin, raise nothing when their contents change until something assigns
        /// them through their property.
        /// </summary>
        public FPAnchor()
        {
            // Assigned through the setter, so a change event fires only if OBDETIA_3 differs from
            // the enum default the field starts with. Any listener attached by a base constructor
            // would therefore see this first value arrive.
            OBDETIA_type = EAnchorType.OBDETIA_3;
            // Each measurement created through its setter finds the field still null, skips the
            // detach and attaches OnPropertyChanged to the new instance. That lets changes the
            // instance reports later reach listeners on the anchor.
            x = new MeasurementProperty<Linear>("x");
            y = new MeasurementProperty<Linear>("y");
            // Right here, although the field initializer and the XML fallback both use Left. A new
            // anchor and one loaded from XML without a refPt element therefore differ.
            refPt = EBasePt.Right;
            LoadGroup = new MeasurementProperty<Pointload>("loadgroup");
            Fvrd = new MeasurementProperty<Pointload>("fvrd");
            // False equals the field's default, so this assignment raises no event.
            IsSpecialLength = false;
            hx = new MeasurementProperty<Linear>("hx");
            // From here on the plain values are written to fields, so none of them raise events
            // during construction, and the measurement instances created below get no
            // OnPropertyChanged handler.
            m_alpha = 25;
            m_thread = "";
            // 120 falls into the band that Initialize keeps for a cavity of exactly 120, and Name
            // prints it as "120" without rounding up.
            m_cavity = 120.0;
            m_loadFv = new MeasurementProperty<Pointload>("loadFv");
            m_brmin = new MeasurementProperty<Linear>("brmin");
            m_crmin = new MeasurementProperty<Linear>("crmin");
            m_fmin = new MeasurementProperty<Linear>("fmin");
            m_z = new MeasurementProperty<Linear>("z");
            m_w = new MeasurementProperty<Linear>("w");
            // Same labels as the 5 kN and 8 kN class branches of Initialize, so a default anchor
            // already shows the smallest hardware.
            m_ebug = "ø6 x 250 mm";
            m_rbug = "ø6 x 200 mm";
            m_fixingType = EFixingArt.Concrete;
            m_fixingThread = "";
            m_orderNo = "";
            m_ar = new MeasurementProperty<Linear>("ar");
            m_sz = new MeasurementProperty<Linear>("sz");
            m_zopt = new MeasurementProperty<Linear>("zopt");
            m_zsel = new MeasurementProperty<Linear>("zsel");
            // A fresh anchor reports AlphaN 25 before any Initialize, whereas after clearResults
            // it reports 0.
            m_alphaN = 25;
            m_lb = "";
            // A value of 1 means no reduction. It is also the XML fallback for k.
            m_k = 1;
        }

        /// <summary>
        /// Deserialization constructor. Every key read here must match a key written in
        /// GetObjectData, and a missing key throws SerializationException. Properties that have
        /// setters are assigned through them so their change handlers are attached.
        /// </summary>
        protected FPAnchor(SerializationInfo info, StreamingContext context)
        {
            // The key "FPAtype" differs from the property name and is the same text as the XML
            // element. Both spellings must stay as they are for stored data to read back, because
            // values are looked up by name.
            this.OBDETIA_type = (EAnchorType)info.GetValue("FPAtype", typeof(EAnchorType));
            // Assigned through the setter, so OnPropertyChanged is attached to the deserialized
            // instance the same way as for a newly constructed one.
            this.x = (IMeasurementProperty<Linear>)info.GetValue("x", typeof(IMeasurementProperty<Linear>));
            this.y = (IMeasurementProperty<Linear>)info.GetValue("y", typeof(IMeasurementProperty<Linear>));
            this.refPt = (EBasePt)info.GetValue("refPt", typeof(EBasePt));
            this.LoadGroup = (IMeasurementProperty<Pointload>)info.GetValue("loadgroup", typeof(IMeasurementProperty<Pointload>));
            this.Fvrd = (IMeasurementProperty<Pointload>)info.GetValue("fvrd", typeof(IMeasurementProperty<Pointload>));
            this.IsSpecialLength = (bool)info.GetValue("IsSpecialLength", typeof(bool));
            this.hx = (IMeasurementProperty<Linear>)info.GetValue("hx", typeof(IMeasurementProperty<Linear>));
            this.m_alpha = (double)info.GetValue("alpha", typeof(double));
            this.m_thread = (string)info.GetValue("thread", typeof(string));
            this.m_cavity = (double)info.GetValue("cavity", typeof(double));
            // From here on each value goes straight into its field, including LoadFv, brmin,
            // crmin, fmin, z, w, ar, sz, zopt and zsel, which have setters. These deserialized
            // instances therefore get no OnPropertyChanged handler.
            this.m_loadFv = (IMeasurementProperty<Pointload>)info.GetValue("loadFv", typeof(IMeasurementProperty<Pointload>));
            this.m_brmin = (IMeasurementProperty<Linear>)info.GetValue("brmin", typeof(IMeasurementProperty<Linear>));
            this.m_crmin = (IMeasurementProperty<Linear>)info.GetValue("crmin", typeof(IMeasurementProperty<Linear>));
            this.m_fmin = (IMeasurementProperty<Linear>)info.GetValue("fmin", typeof(IMeasurementProperty<Linear>));
            this.m_z = (IMeasurementProperty<Linear>)info.GetValue("z", typeof(IMeasurementProperty<Linear>));
            this.m_w = (IMeasurementProperty<Linear>)info.GetValue("w", typeof(IMeasurementProperty<Linear>));
            this.m_ebug = (string)info.GetValue("ebug", typeof(string));
            this.m_rbug = (string)info.GetValue("rbug", typeof(string));
            this.m_fixingType = (EFixingArt)info.GetValue("fixingType", typeof(EFixingArt));
            this.m_fixingThread = (string)info.GetValue("fixingThread", typeof(string));
            this.m_orderNo = (string)info.GetValue("orderNo", typeof(string));
            this.m_ar = (IMeasurementProperty<Linear>)info.GetValue("ar", typeof(IMeasurementProperty<Linear>));
            this.m_sz = (IMeasurementProperty<Linear>)info.GetValue("sz", typeof(IMeasurementProperty<Linear>));
            this.m_zopt = (IMeasurementProperty<Linear>)info.GetValue("zopt", typeof(IMeasurementProperty<Linear>));
            this.m_zsel = (IMeasurementProperty<Linear>)info.GetValue("zsel", typeof(IMeasurementProperty<Linear>));
            // alphaN and k have no setters, so their fields are written here directly. This
            // matches the AlphaN and FactorK getters that supply them on the write side.
            this.m_alphaN = (double)info.GetValue("alphaN", typeof(double));
            this.m_lb = (string)info.GetValue("lb", typeof(string));
            this.m_k = (double)info.GetValue("k", typeof(double));
        }

        #endregion

        #region public properties

        /// <summary>
        /// Every measurement-valued property follows the same pattern. It detaches
        /// OnPropertyChanged from the old instance and attaches it to the new one, so a change
        /// inside the nested value bubbles up from this anchor. If the old instance is not
        /// detached, a replaced value keeps raising events on this object.
        /// </summary>
        public IMeasurementProperty<Linear> x
        {
            get
            {
                return m_x;
            }
            set
            {
                // Interface references are compared, not contents. Assigning the current instance
                // does nothing, while a different instance holding equal values still swaps the
                // handlers and fires.
                if (value != this.x)
                {
                    // The old value is captured before the field changes so the event can report
                    // both sides.
                    var old = this.x;
                    var @new = value;
                    // Null is possible on the first assignment, while the field still holds its
                    // initializer, and after null has been assigned.
                    if (this.x != null)
                        this.x.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                    this.m_x = @new;
                    if (this.x != null)
                        this.x.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                    // Raised after the handlers have moved, so a listener that reads x sees the
                    // new instance with OnPropertyChanged already attached.
                    this.firePropertyChanged<IMeasurementProperty<Linear>>("x", old, @new);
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
                    var old = this.y;
                    var @new = value;
                    if (this.y != null)
                        this.y.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                    this.m_y = @new;
                    if (this.y != null)
                        this.y.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                    this.firePropertyChanged<IMeasurementProperty<Linear>>("y", old, @new);
                }
            }
        }

        /// <summary>
        /// Length in mm as Initialize works with it. When computed, it is rounded up to a multiple
        /// of 5 mm. XML stores it in cm, so 275 mm is written as 27.5.
        /// </summary>
        public IMeasurementProperty<Linear> hx
        {
            get { return m_hx; }
            set
            {
                if (value != this.hx)
                {
                    var old = this.hx;
                    var @new = value;
                    if (this.hx != null)
                        this.hx.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                    this.m_hx = @new;
                    if (this.hx != null)
                        this.hx.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                    this.firePropertyChanged<IMeasurementProperty<Linear>>("hx", old, @new);
                }
            }
        }

        public EAnchorType OBDETIA_type
        {
            get { return m_fpatype; }
            set
            {
                // Enum values carry no nested events, so this setter only stores and notifies,
                // with no handler to move.
                if (value != this.OBDETIA_type)
                {
                    var old = this.OBDETIA_type;
                    var @new = value;
                    this.m_fpatype = @new;
                    // The ObdetiaStr setter raises this same name, so listeners see one event name
                    // whichever of the two properties was used.
                    this.firePropertyChanged<EAnchorType>("OBDETIA_type", old, @new);
                }
            }
        }

        /// <summary>
        /// Display name for the anchor type. It is the inverse of the ObdetiaStr setter, and any enum
        /// value not listed here, including none, maps to "".
        /// </summary>
        public string ObdetiaStr
        {
            get 
            {
                // Reads the field directly. Initialize removes "-SL30" from this text and then the
                // first 8 characters to form the TYP key, so the length of the prefix here and
                // that Substring(8) have to agree.
                switch (m_fpatype)
                {
                    case EAnchorType.OBDETIA_3:
                        return "OBDETIA-3";
                    case EAnchorType.OBDETIA_5:
                        return "OBDETIA-5";
                    case EAnchorType.OBDETIA_5A:
                        return "OBDETIA-5A";
                    case EAnchorType.OBDETIA_5Z:
                        return "OBDETIA-5Z";
                    case EAnchorType.OBDETIA_5AZ:
                        return "OBDETIA-5AZ";
                    case EAnchorType.OBDETIA_5S:
                        return "OBDETIA-5S";
                    case EAnchorType.OBDETIA_S:
                        return "OBDETIA-S";
                    case EAnchorType.OBDETIA_ST:
                        return "OBDETIA-ST";
                    case EAnchorType.OBDETIA_3_SL30:
                        return "OBDETIA-3-SL30";
                    case EAnchorType.OBDETIA_5_SL30:
                        return "OBDETIA-5-SL30";
                    case EAnchorType.OBDETIA_5A_SL30:
                        return "OBDETIA-5A-SL30";
                    case EAnchorType.OBDETIA_5Z_SL30:
                        return "OBDETIA-5Z-SL30";
                    case EAnchorType.OBDETIA_5AZ_SL30:
                        return "OBDETIA-5AZ-SL30";
                    case EAnchorType.OBDETIA_5S_SL30:
                        return "OBDETIA-5S-SL30";
                    default:
                        return "";
                }
            }
            // Parses a display name back into the enum. Any string not listed, including "", sets
            // EAnchorType.None and still raises OBDETIA_type changed.
            set
            {
                // Compared with the current display name, not the enum. Example: with the type at
                // OBDETIA_5, "OBDETIA-5" does nothing, "OBDETIA-5Z" sets OBDETIA_5Z, and "X" sets
                // None. With an unlisted type the getter returns "", so assigning "" is a no-op,
                // while "X" stores None again and fires.
                if (value != this.ObdetiaStr)
                {
                    var old = this.OBDETIA_type;
                    EAnchorType @new = EAnchorType.None;

                    // The comparison is exact and case-sensitive, so "obdetia-5" falls through to
                    // none.
                    if (value == "OBDETIA-3")
                        @new = EAnchorType.OBDETIA_3;
                    else if (value == "OBDETIA-5")
                        @new = EAnchorType.OBDETIA_5;
                    else if (value == "OBDETIA-5A")
                        @new = EAnchorType.OBDETIA_5A;
                    else if (value == "OBDETIA-5AZ")
                        @new = EAnchorType.OBDETIA_5AZ;
                    else if (value == "OBDETIA-5Z")
                        @new = EAnchorType.OBDETIA_5Z;
                    else if (value == "OBDETIA-5S")
                        @new = EAnchorType.OBDETIA_5S;
                    else if (value == "OBDETIA-S")
                        @new = EAnchorType.OBDETIA_S;
                    else if (value == "OBDETIA-ST")
                        @new = EAnchorType.OBDETIA_ST;
                    else if (value == "OBDETIA-3-SL30")
                        @new = EAnchorType.OBDETIA_3_SL30;
                    else if (value == "OBDETIA-5-SL30")
                        @new = EAnchorType.OBDETIA_5_SL30;
                    else if (value == "OBDETIA-5A-SL30")
                        @new = EAnchorType.OBDETIA_5A_SL30;
                    else if (value == "OBDETIA-5AZ-SL30")
                        @new = EAnchorType.OBDETIA_5AZ_SL30;
                    else if (value == "OBDETIA-5Z-SL30")
                        @new = EAnchorType.OBDETIA_5Z_SL30;
                    else if (value == "OBDETIA-5S-SL30")
                        @new = EAnchorType.OBDETIA_5S_SL30;

                    // The field is written directly instead of through OBDETIA_type. The event
                    // therefore fires even when old and new are equal, as in the None to None
                    // case.
                    this.m_fpatype = @new;
                    this.firePropertyChanged<EAnchorType>("OBDETIA_type", old, @new);
                }
            }
        }

        /// <summary>
        /// Short article name. The cavity is rounded up to the next 10, so 123 becomes 130, giving
        /// for example "OBDETIA-3-G-5.0-130". The load is preformatted with F1 in the invariant
        /// culture, so the decimal point does not follow the user's locale.
        /// </summary>
        public string Name
        {
            get 
            {
                // Math.Ceiling rather than Round: a 101 cavity names as 110, never 100.
                double dCav1 = Math.Ceiling(Cavity / 10.0) * 10.0;
                // {1:0.0} is applied to a string, and a string ignores format items, so the F1
                // text appears unchanged: class 11.5 prints "11.5". {2:###} on the rounded cavity
                // prints nothing when the cavity is 0, which leaves the name ending in "-".
                return string.Format("{0}-G-{1:0.0}-{2:###}", ObdetiaStr, LoadGroup[Pointload.kN].ToString("F1", System.Globalization.CultureInfo.InvariantCulture), dCav1);
            }
        }

        /// <summary>
        /// Long name including lb. The cavity format "###" prints nothing for a cavity of 0.
        /// </summary>
        public string NameWithLB
        {
            get
            {
                // Unlike Name, the cavity is not rounded up to a multiple of 10. "###" rounds to
                // the nearest whole number, so 123.4 prints "123" and 123.6 prints "124". Example:
                // OBDETIA_5, class 8, cavity 120 and lb "X" give "OBDETIA-5-G-8.0-120(X)".
                string sAnkername = string.Format("{0}-G-{1}-{2}({3})", ObdetiaStr, LoadGroup[Pointload.kN].ToString("F1", System.Globalization.CultureInfo.InvariantCulture), Cavity.ToString("###"), lb);
                // For lb "SK" the selected zsel in mm is appended, for example
                // "OBDETIA-5-G-8.0-120-SK(Z=300)".
                if (lb == "SK")
                    sAnkername = string.Format("{0}-G-{1}-{2}-{3}(Z={4:0})", ObdetiaStr, LoadGroup[Pointload.kN].ToString("F1", System.Globalization.CultureInfo.InvariantCulture), Cavity.ToString("###"), lb, zsel[Linear.mm]);
                return sAnkername;
            }
        }

        public EBasePt refPt
        {
            get { return m_refPt; }
            set
            {
                if (value != this.refPt)
                {
                    var old = this.refPt;
                    var @new = value;
                    this.m_refPt = @new;
                    this.firePropertyChanged<EBasePt>("refPt", old, @new);
                }
            }
        }

        /// <summary>
        /// When true, Initialize keeps the hx the user entered and derives Alpha from it instead of
        /// computing hx. clearResults also leaves hx alone.
        /// </summary>
        public bool IsSpecialLength
        {
            get { return m_bSpecialLength; }
            set
            {
                if (value != this.IsSpecialLength)
                {
                    var old = this.IsSpecialLength;
                    var @new = value;
                    this.m_bSpecialLength = @new;
                    this.firePropertyChanged<bool>("IsSpecialLength", old, @new);
                }
            }
        }

        /// <summary>
        /// The load class in kN after Initialize: one of 5, 8, 11.5, 16, 22, 34, 46 or 56.
        /// Order-number lookup and CalculateSzOf5AZ compare it with ==, so it has to hold exactly
        /// these values.
        /// </summary>
        public IMeasurementProperty<Pointload> LoadGroup
        {
            get { return m_loadgroup; }
            set
            {
                // Initialize never assigns a new instance here. It writes LoadGroup[Pointload.kN]
                // on the existing one, so a run does not raise this setter's own event.
                if (value != this.LoadGroup)
                {
                    var old = this.LoadGroup;
                    var @new = value;
                    if (this.LoadGroup != null)
                        this.LoadGroup.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                    this.m_loadgroup = @new;
                    if (this.LoadGroup != null)
                        this.LoadGroup.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                    this.firePropertyChanged<IMeasurementProperty<Pointload>>("LoadGroup", old, @new);
                }
            }
        }

        /// <summary>
        /// No calculation in this file sets Fvrd. It round-trips through both formats in N, and
        /// clearResults zeroes it.
        /// </summary>
        public IMeasurementProperty<Pointload> Fvrd
        {
            get { return m_fvrd; }
            set
            {
                if (value != this.Fvrd)
                {
                    var old = this.Fvrd;
                    var @new = value;
                    if (this.Fvrd != null)
                        this.Fvrd.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                    this.m_fvrd = @new;
                    if (this.Fvrd != null)
                        this.Fvrd.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                    this.firePropertyChanged<IMeasurementProperty<Pointload>>("Fvrd", old, @new);
                }
            }
        }

        public double Alpha
        {
            get { return m_alpha; }
            set
            {
                // Exact double comparison, so a recomputed angle that differs only in its last
                // bits still fires an event.
                if (value != this.Alpha)
                {
                    var old = this.Alpha;
                    var @new = value;
                    this.m_alpha = @new;
                    this.firePropertyChanged<double>("Alpha", old, @new);
                }
            }
        }

        public string Thread
        {
            get { return m_thread; }
            set
            {
                // Initialize sets Thread only in the 5, 5Z, 5A and 5AZ blocks and their SL30
                // forms. OBDETIA3, 5S, S and ST keep whatever thread they held, and 5A and 5AZ
                // also keep theirs at classes 46 and 56.
                if (value != this.Thread)
                {
                    var old = this.Thread;
                    var @new = value;
                    this.m_thread = @new;
                    this.firePropertyChanged<string>("Thread", old, @new);
                }
            }
        }

        /// <summary>
        /// Cavity width in mm, used directly as dCav in the hx and angle formulas.
        /// </summary>
        public double Cavity
        {
            get { return m_cavity; }
            set
            {
                if (value != this.Cavity)
                {
                    var old = this.Cavity;
                    var @new = value;
                    this.m_cavity = @new;
                    this.firePropertyChanged<double>("Cavity", old, @new);
                }
            }
        }

        /// <summary>
        /// Design load in kN. Initialize rounds it to two decimals, away from zero, before
        /// comparing it with the class capacity.
        /// </summary>
        public IMeasurementProperty<Pointload> LoadFv
        {
            get { return m_loadFv; }
            set
            {
                // A new instance replaces the old one, and the handler moves with it. Initialize
                // only reads LoadFv[kN], so changing this value does not recompute anything until
                // Initialize is called again.
                if (value != this.LoadFv)
                {
                    var old = this.LoadFv;
                    var @new = value;
                    if (this.LoadFv != null)
                        this.LoadFv.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                    this.m_loadFv = @new;
                    if (this.LoadFv != null)
                        this.LoadFv.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                    this.firePropertyChanged<IMeasurementProperty<Pointload>>("LoadFv", old, @new);
                }
            }
        }

        public IMeasurementProperty<Linear> brmin
        {
            get { return m_brmin; }
            set
            {
                // Initialize writes brmin, crmin and fmin in mm for each class. The SL30 branch
                // then overrides all three with its own values, and XML keeps them in cm.
                if (value != this.brmin)
                {
                    var old = this.brmin;
                    var @new = value;
                    if (this.brmin != null)
                        this.brmin.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                    this.m_brmin = @new;
                    if (this.brmin != null)
                        this.brmin.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                    this.firePropertyChanged<IMeasurementProperty<Linear>>("brmin", old, @new);
                }
            }
        }

        public IMeasurementProperty<Linear> crmin
        {
            get { return m_crmin; }
            set
            {
                if (value != this.crmin)
                {
                    var old = this.crmin;
                    var @new = value;
                    if (this.crmin != null)
                        this.crmin.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                    this.m_crmin = @new;
                    if (this.crmin != null)
                        this.crmin.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                    this.firePropertyChanged<IMeasurementProperty<Linear>>("crmin", old, @new);
                }
            }
        }

        public IMeasurementProperty<Linear> fmin
        {
            get { return m_fmin; }
            set
            {
                if (value != this.fmin)
                {
                    var old = this.fmin;
                    var @new = value;
                    if (this.fmin != null)
                        this.fmin.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                    this.m_fmin = @new;
                    if (this.fmin != null)
                        this.fmin.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                    this.firePropertyChanged<IMeasurementProperty<Linear>>("fmin", old, @new);
                }
            }
        }

        public IMeasurementProperty<Linear> z
        {
            get { return m_z; }
            set
            {
                // z is set per class: 250 mm up to class 11.5, then 350, 400, 500, 500 and 600 mm
                // for classes 16, 22, 34, 46 and 56.
                if (value != this.z)
                {
                    var old = this.z;
                    var @new = value;
                    if (this.z != null)
                        this.z.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                    this.m_z = @new;
                    if (this.z != null)
                        this.z.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                    this.firePropertyChanged<IMeasurementProperty<Linear>>("z", old, @new);
                }
            }
        }

        public IMeasurementProperty<Linear> w
        {
            get { return m_w; }
            set
            {
                // w rises with the class, from 107 mm at class 5 to 173 mm at class 56, and is
                // stored in cm in XML.
                if (value != this.w)
                {
                    var old = this.w;
                    var @new = value;
                    if (this.w != null)
                        this.w.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                    this.m_w = @new;
                    if (this.w != null)
                        this.w.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                    this.firePropertyChanged<IMeasurementProperty<Linear>>("w", old, @new);
                }
            }
        }

        public string ebug
        {
            get { return m_ebug; }
            set
            {
                // Ordinal string comparison, so a label equal to the current one raises nothing,
                // while a difference in case does fire.
                if (value != this.ebug)
                {
                    var old = this.ebug;
                    var @new = value;
                    this.m_ebug = @new;
                    this.firePropertyChanged<string>("ebug", old, @new);
                }
            }
        }

        public string rbug
        {
            get { return m_rbug; }
            set
            {
                if (value != this.rbug)
                {
                    var old = this.rbug;
                    var @new = value;
                    this.m_rbug = @new;
                    this.firePropertyChanged<string>("rbug", old, @new);
                }
            }
        }

        /// <summary>
        /// This setter raises no PropertyChanged, unlike the others.
        /// </summary>
        public string lb
        {
            get { return m_lb; }
            set
            {
                if (value != this.lb)
                {
                    var old = this.lb;
                    var @new = value;
                    this.m_lb = @new;
                }
            }
        }

        public EFixingArt fixingType
        {
            get { return m_fixingType; }
            set
            {
                // SetXMLValues and clearResults write the field directly, so the Szilla value they
                // may store raises no event here.
                if (value != this.fixingType)
                {
                    var old = this.fixingType;
                    var @new = value;
                    this.m_fixingType = @new;
                    this.firePropertyChanged<EFixingArt>("fixingType", old, @new);
                }
            }
        }

        public string fixingThread
        {
            get { return m_fixingThread; }
            set
            {
                if (value != this.fixingThread)
                {
                    var old = this.fixingThread;
                    var @new = value;
                    this.m_fixingThread = @new;
                    this.firePropertyChanged<string>("fixingThread", old, @new);
                }
            }
        }
        public string orderNo
        {
            get { return m_orderNo; }
            set
            {
                // Initialize assigns through this setter, so a run fires an orderNo change
                // whenever the type's prefix differs from the stored text.
                if (value != this.orderNo)
                {
                    var old = this.orderNo;
                    var @new = value;
                    this.m_orderNo = @new;
                    this.firePropertyChanged<string>("orderNo", old, @new);
                }
            }
        }

        /// <summary>
        /// Derives the component article numbers from orderNo. M swaps the type segment, E uses
        /// segment .250., and R is filled only for OBDETIA3. orderNo must be at least 9 characters or
        /// Substring throws ArgumentOutOfRangeException. Example for OBDETIA3 with class 5: orderNo
        /// "0240.080." gives M "0240.220.", E "0240.250.00001" and R "0240.110.00001".
        /// </summary>
        public void getComponetOrderNo(out string R_orderNoL, out string M_orderNoL, out string E_orderNoL)
        {
            // The SL30 and S variants match none of these branches, so M stays equal to orderNo.
            M_orderNoL = orderNo;
            // Each branch swaps only the segment of its own type. If orderNo lacks that segment,
            // Replace returns it unchanged. Example: OBDETIA_5 with "0240.030." gives M
            // "0240.170.".
            if (OBDETIA_type == EAnchorType.OBDETIA_3)
                M_orderNoL = M_orderNoL.Replace(".080.", ".220.");
            else if (OBDETIA_type == EAnchorType.OBDETIA_5)
                M_orderNoL = M_orderNoL.Replace(".030.", ".170.");
            else if (OBDETIA_type == EAnchorType.OBDETIA_5Z)
                M_orderNoL = M_orderNoL.Replace(".060.", ".200.");
            else if (OBDETIA_type == EAnchorType.OBDETIA_5A)
                M_orderNoL = M_orderNoL.Replace(".040.", ".180.");
            else if (OBDETIA_type == EAnchorType.OBDETIA_5AZ)
                M_orderNoL = M_orderNoL.Replace(".070.", ".210.");

            // E starts again from orderNo, not from M, so the M swap does not carry over. Types
            // without a branch here keep their own segment, so 5S with "0240.050." at class 5
            // gives E "0240.050.00001".
            E_orderNoL = orderNo;
            if (OBDETIA_type == EAnchorType.OBDETIA_3)
                E_orderNoL = E_orderNoL.Replace(".080.", ".250.");
            else if (OBDETIA_type == EAnchorType.OBDETIA_5)
                E_orderNoL = E_orderNoL.Replace(".030.", ".250.");
            else if (OBDETIA_type == EAnchorType.OBDETIA_5Z)
                E_orderNoL = E_orderNoL.Replace(".060.", ".250.");
            else if (OBDETIA_type == EAnchorType.OBDETIA_5A)
                E_orderNoL = E_orderNoL.Replace(".040.", ".250.");
            else if (OBDETIA_type == EAnchorType.OBDETIA_5AZ)
                E_orderNoL = E_orderNoL.Replace(".070.", ".250.");
            // Keeps the 9-character prefix "dddd.ddd." and drops any suffix before the load code
            // is appended.
            E_orderNoL = E_orderNoL.Substring(0, 9);
            // Exact double comparisons. A load group that is not one of the eight classes appends
            // nothing, and E stays at 9 characters.
            if (LoadGroup[Pointload.kN] == 5)
                E_orderNoL = E_orderNoL + "00001";
            else if (LoadGroup[Pointload.kN] == 8)
                E_orderNoL = E_orderNoL + "00002";
            else if (LoadGroup[Pointload.kN] == 11.5)
                E_orderNoL = E_orderNoL + "00003";
            else if (LoadGroup[Pointload.kN] == 16)
                E_orderNoL = E_orderNoL + "00004";
            else if (LoadGroup[Pointload.kN] == 22)
                E_orderNoL = E_orderNoL + "00005";
            else if (LoadGroup[Pointload.kN] == 34)
                E_orderNoL = E_orderNoL + "00006";
            else if (LoadGroup[Pointload.kN] == 46)
                E_orderNoL = E_orderNoL + "00007";
            else if (LoadGroup[Pointload.kN] == 56)
                E_orderNoL = E_orderNoL + "00008";

            // Built from E after the suffix is added, so R carries the same load code, with .250.
            // replaced by .110.
            if (OBDETIA_type == EAnchorType.OBDETIA_3)
            {
                // For OBDETIA_3 at class 11.5, E "0240.250.00003" gives R "0240.110.00003".
                R_orderNoL = E_orderNoL;
                R_orderNoL = R_orderNoL.Replace(".250.", ".110.");
            }
            else
                R_orderNoL = "";
        }

        public IMeasurementProperty<Linear> ar
        {
            get { return m_ar; }
            set
            {
                // CalculateSzOf5AZ writes ar[mm] on the existing instance when it snaps a value,
                // so a user's ar can change during Initialize without this setter running.
                if (value != this.ar)
                {
                    var old = this.ar;
                    var @new = value;
                    if (this.ar != null)
                        this.ar.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                    this.m_ar = @new;
                    if (this.ar != null)
                        this.ar.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                    this.firePropertyChanged<IMeasurementProperty<Linear>>("ar", old, @new);
                }
            }
        }

        public IMeasurementProperty<Linear> sz
        {
            get { return m_sz; }
            set
            {
                if (value != this.sz)
                {
                    var old = this.sz;
                    var @new = value;
                    if (this.sz != null)
                        this.sz.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                    this.m_sz = @new;
                    if (this.sz != null)
                        this.sz.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                    this.firePropertyChanged<IMeasurementProperty<Linear>>("sz", old, @new);
                }
            }
        }

        /// <summary>
        /// Nominal angle from the last Initialize. It is 0 after clearResults or when no table row
        /// matched.
        /// </summary>
        public double AlphaN
        {
            get { return m_alphaN; }
        }

        /// <summary>
        /// Reduction factor from the last Initialize. It starts at 1, and the bSigma path may leave
        /// it below 1.
        /// </summary>
        public double FactorK
        {
            // Can exceed 1, or be infinite when Alpha is 0, because Initialize stores the tangent
            // ratio even when it does not apply it to the capacity.
            get { return m_k; }
        }

        public IMeasurementProperty<Linear> zopt
        {
            get { return m_zopt; }
            set
            {
                if (value != this.zopt)
                {
                    var old = this.zopt;
                    var @new = value;
                    if (this.zopt != null)
                        this.zopt.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                    this.m_zopt = @new;
                    if (this.zopt != null)
                        this.zopt.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                    this.firePropertyChanged<IMeasurementProperty<Linear>>("zopt", old, @new);
                }
            }
        }

        public IMeasurementProperty<Linear> zsel
        {
            get { return m_zsel; }
            set
            {
                if (value != this.zsel)
                {
                    var old = this.zsel;
                    var @new = value;
                    if (this.zsel != null)
                        this.zsel.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                    this.m_zsel = @new;
                    if (this.zsel != null)
                        this.zsel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged);
                    this.firePropertyChanged<IMeasurementProperty<Linear>>("zsel", old, @new);
                }
            }
        }
        #endregion

        /// <summary>
        /// True for the six -SL30 variants. Initialize forces these into the 5 kN class and sets
        /// the nominal angle to 26°.
        /// </summary>
        public bool IsTypeSL30
        {
            get
            {
                bool bSigma = false;
                // OBDETIA_S and OBDETIA_ST have no -SL30 member in this test, so they never count
                // as SL30.
                if ((OBDETIA_type == EAnchorType.OBDETIA_3_SL30) || (OBDETIA_type == EAnchorType.OBDETIA_5_SL30) || (OBDETIA_type == EAnchorType.OBDETIA_5Z_SL30) || (OBDETIA_type == EAnchorType.OBDETIA_5S_SL30) || (OBDETIA_type == EAnchorType.OBDETIA_5A_SL30) || (OBDETIA_type == EAnchorType.OBDETIA_5AZ_SL30))
                    bSigma = true;
                return bSigma;
            }
        }

        /// <summary>
        /// Key names here form the stored format and must stay in step with the deserialization
        /// constructor. SetType writes the runtime type, so a subclass is rebuilt as itself.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Values are looked up by name on the way back, so the order here does not matter, but
            // each key's spelling does.
            info.SetType(this.GetType());
            info.AddValue("FPAtype", this.OBDETIA_type);
            // Measurement objects are added as objects, so the formatter serializes their runtime
            // type as well, and the reader casts them back to IMeasurementProperty.
            info.AddValue("x", this.x);
            info.AddValue("y", this.y);
            info.AddValue("refPt", this.refPt);
            info.AddValue("loadgroup", this.LoadGroup);
            info.AddValue("fvrd", this.Fvrd);
            info.AddValue("IsSpecialLength", this.IsSpecialLength);
            info.AddValue("hx", this.hx);
            info.AddValue("alpha", this.Alpha);
            info.AddValue("thread", this.Thread);
            info.AddValue("cavity", this.Cavity);
            info.AddValue("loadFv", this.LoadFv);
            info.AddValue("brmin", this.brmin);
            info.AddValue("crmin", this.crmin);
            info.AddValue("fmin", this.fmin);
            info.AddValue("z", this.z);
            info.AddValue("w", this.w);
            info.AddValue("ebug", this.ebug);
            info.AddValue("rbug", this.rbug);
            info.AddValue("fixingType", this.fixingType);
            info.AddValue("fixingThread", this.fixingThread);
            info.AddValue("orderNo", this.orderNo);
            info.AddValue("ar", this.ar);
            info.AddValue("sz", this.sz);
            info.AddValue("zopt", this.zopt);
            info.AddValue("zsel", this.zsel);
            // Written from the getters of read-only properties and read back straight into
            // m_alphaN and m_k.
            info.AddValue("alphaN", this.AlphaN);
            info.AddValue("lb", this.lb);
            info.AddValue("k", this.FactorK);
        }

        #region xml

        /// <summary>
        /// gets values as xml string
        /// </summary>
        /// <returns>xml string containing all the values of this instance</returns>
        public virtual string GetXMLValues()
        {
            // Units are fixed per field: lengths x to w in cm, ar/sz/zopt/zsel in mm, loads in N.
            // SetXMLValues must read with the same units. "0.##" keeps two decimals, so 0.004 cm
            // is saved as 0. ToString uses the current culture, so the decimal separator depends
            // on the machine.
            StringBuilder sb = new StringBuilder();
            sb.Append("<FPAnchor>");
            // Enum member names are written, not numbers, and ParseEnum reads them back by name.
            // Renaming an enum member therefore changes what older files load as.
            sb.Append(SellaVia.XML.ValueString("FPAtype", m_fpatype.ToString()));
            // Example: an x of 1234.567 mm is 123.4567 cm and is written as "123.46". Reading it
            // back gives 1234.6 mm.
            sb.Append(SellaVia.XML.ValueString("x", m_x[Linear.cm].ToString("0.##")));
            sb.Append(SellaVia.XML.ValueString("y", m_y[Linear.cm].ToString("0.##")));
            sb.Append(SellaVia.XML.ValueString("refPt", m_refPt.ToString()));
            // Loads are written in N: a class of 11.5 kN is written as "11500", and a class of 5
            // kN as "5000".
            sb.Append(SellaVia.XML.ValueString("loadgroup", m_loadgroup[Pointload.N].ToString("0.##")));
            sb.Append(SellaVia.XML.ValueString("fvrd", m_fvrd[Pointload.N].ToString("0.##")));
            // bool.ToString writes "True" or "False", which the bool read in SetXMLValues has to
            // accept.
            sb.Append(SellaVia.XML.ValueString("IsSpecialLength", m_bSpecialLength.ToString()));
            sb.Append(SellaVia.XML.ValueString("hx", m_hx[Linear.cm].ToString("0.##")));
            sb.Append(SellaVia.XML.ValueString("alpha", m_alpha.ToString("0.##")));
            // Strings are passed unformatted, so thread, labels, lb and orderNo are stored exactly
            // as held.
            sb.Append(SellaVia.XML.ValueString("thread", m_thread));
            sb.Append(SellaVia.XML.ValueString("cavity", m_cavity.ToString("0.##")));
            sb.Append(SellaVia.XML.ValueString("loadFv", m_loadFv[Pointload.N].ToString("0.##")));
            sb.Append(SellaVia.XML.ValueString("brmin", m_brmin[Linear.cm].ToString("0.##")));
            sb.Append(SellaVia.XML.ValueString("crmin", m_crmin[Linear.cm].ToString("0.##")));
            sb.Append(SellaVia.XML.ValueString("fmin", m_fmin[Linear.cm].ToString("0.##")));
            sb.Append(SellaVia.XML.ValueString("z", m_z[Linear.cm].ToString("0.##")));
            sb.Append(SellaVia.XML.ValueString("w", m_w[Linear.cm].ToString("0.##")));
            sb.Append(SellaVia.XML.ValueString("ebug", m_ebug));
            sb.Append(SellaVia.XML.ValueString("rbug", m_rbug));
            sb.Append(SellaVia.XML.ValueString("fixingType", m_fixingType.ToString()));
            sb.Append(SellaVia.XML.ValueString("fixingThread", m_fixingThread));
            sb.Append(SellaVia.XML.ValueString("orderNo", m_orderNo));
            sb.Append(SellaVia.XML.ValueString("ar", m_ar[Linear.mm].ToString("0.##")));
            sb.Append(SellaVia.XML.ValueString("sz", m_sz[Linear.mm].ToString("0.##")));
            sb.Append(SellaVia.XML.ValueString("zopt", m_zopt[Linear.mm].ToString("0.##")));
            sb.Append(SellaVia.XML.ValueString("zsel", m_zsel[Linear.mm].ToString("0.##")));
            // alphaN and k carry no unit. A k of 0.4817 is written as "0.48" and comes back as
            // 0.48.
            sb.Append(SellaVia.XML.ValueString("alphaN", m_alphaN.ToString("0.##")));
            sb.Append(SellaVia.XML.ValueString("lb", m_lb));
            sb.Append(SellaVia.XML.ValueString("k", m_k.ToString("0.##")));
            // Subclass content is placed before the closing tag, so it sits inside the FPAnchor
            // element, where xmlValues in the subclass can find it again.
            sb.Append(appendString());
            sb.Append("</FPAnchor>");
            return sb.ToString();
        }

        /// <summary>
        /// sets values from xml node
        /// </summary>
        /// <param name="xmlNode">xml node</param>
        public virtual void SetXMLValues(XmlNode xmlNode)
        {
            // Returns silently on null or on a node that is not named FPAnchor. The instance keeps
            // its previous values.
            if (xmlNode == null) return;
            // The name test is case-sensitive, so a node named "fpanchor" is ignored as well.
            if (xmlNode.Name != "FPAnchor") return;
            // Fields are written directly, so no PropertyChanged fires while a node is loaded.
            // Each missing child falls back to the default given in the call.
            m_fpatype = SellaVia.XML.ParseEnum<EAnchorType>(xmlNode.SelectSingleNode("FPAtype"), "value", EAnchorType.None);
            // Values go into the existing measurement instances through their unit indexers. The
            // instances and their handlers stay in place, which requires that both constructors
            // have created them.
            m_x[Linear.cm] = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("x"), "value", 0);
            m_y[Linear.cm] = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("y"), "value", 0);
            // refPt falls back to Left and the type to None, whereas a new anchor starts at Right
            // and OBDETIA_3.
            m_refPt = SellaVia.XML.ParseEnum<EBasePt>(xmlNode.SelectSingleNode("refPt"), "value", EBasePt.Left);
            m_loadgroup[Pointload.N] = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("loadgroup"), "value", 0);
            m_fvrd[Pointload.N] = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("fvrd"), "value", 0);
            m_bSpecialLength = SellaVia.XML.GetAttributes<bool>(xmlNode.SelectSingleNode("IsSpecialLength"), "value", false);
            m_hx[Linear.cm] = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("hx"), "value", 0);
            // alpha falls back to 25 and cavity to 120, the same values the public constructor
            // uses.
            m_alpha = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("alpha"), "value", 25);
            m_thread = SellaVia.XML.GetAttributes<string>(xmlNode.SelectSingleNode("thread"), "value", "");
            m_cavity = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("cavity"), "value", 120.0);
            m_loadFv[Pointload.N] = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("loadFv"), "value", 0);
            m_brmin[Linear.cm] = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("brmin"), "value", 0);
            m_crmin[Linear.cm] = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("crmin"), "value", 0);
            m_fmin[Linear.cm] = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("fmin"), "value", 0);
            m_z[Linear.cm] = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("z"), "value", 0);
            m_w[Linear.cm] = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("w"), "value", 0);
            m_ebug = SellaVia.XML.GetAttributes<string>(xmlNode.SelectSingleNode("ebug"), "value", "");
            m_rbug = SellaVia.XML.GetAttributes<string>(xmlNode.SelectSingleNode("rbug"), "value", "");
            // A missing fixingType defaults to Szilla here, while the constructor starts new
            // anchors at Concrete.
            m_fixingType = SellaVia.XML.ParseEnum<EFixingArt>(xmlNode.SelectSingleNode("fixingType"), "value", EFixingArt.Szilla);
            m_fixingThread = SellaVia.XML.GetAttributes<string>(xmlNode.SelectSingleNode("fixingThread"), "value", "");
            m_orderNo = SellaVia.XML.GetAttributes<string>(xmlNode.SelectSingleNode("orderNo"), "value", "");
            // ar through zsel are read in mm, matching how GetXMLValues wrote them, while x
            // through w above are read in cm.
            m_ar[Linear.mm] = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("ar"), "value", 0);
            m_sz[Linear.mm] = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("sz"), "value", 0);
            m_zopt[Linear.mm] = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("zopt"), "value", 0);
            m_zsel[Linear.mm] = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("zsel"), "value", 0);
            // A missing alphaN gives 25, not the 0 that clearResults leaves behind.
            m_alphaN = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("alphaN"), "value", 25);
            m_lb = SellaVia.XML.GetAttributes<string>(xmlNode.SelectSingleNode("lb"), "value", "");
            m_k = SellaVia.XML.GetAttributes<double>(xmlNode.SelectSingleNode("k"), "value", 1);
            // Hook for subclasses to read their own extra children after the base values are set.
            xmlValues(xmlNode);
        }

        #endregion

        /// <summary>
        /// Two anchors count as equal when their XML strings match. Differences below the "0.##"
        /// precision, or in the unit-rounded output, are therefore ignored.
        /// </summary>
        public bool Equals(IFPAnchor obj)
        {
            // Both XML strings are built in full on every call, so all stored fields are compared
            // at their written precision and units. Loads that differ by less than 0.005 N, or
            // lengths by less than 0.005 cm, compare equal. A null argument returns false before
            // any string is built.
            return obj != null && string.Equals(GetXMLValues(), obj.GetXMLValues());
        }

        /// <summary>
        /// Chooses the load class for the design load and fills in geometry, accessories, hx,
        /// Alpha, AlphaN and the reduction factor k. Returns false when no class carries LoadFv. In
        /// that case Alpha is set to 0. It can call itself again with the next larger class, and
        /// the recursion ends because class 56 returns false. s2 enters only the SL30 capacity
        /// formula.
        /// </summary>
        public bool Initialize(ELoadType loadtyp, IDataBaseService DataBaseService, double s2)
        {
            // Reads and writes go through the IFPAnchor view of this object, so each result stored
            // below passes a public setter or a measurement indexer, while m_alphaN and m_k are
            // written as fields.
            IFPAnchor anker = this;
            // Feasibility flag. It starts true and is cleared only where an angle band has no
            // entry for the load. A type outside all three angle groups, such as None, never
            // clears it.
            bool bsigma = true;
            // Cavity is read once, and nothing in the method changes it.
            double dCav = Cavity;
            // Rounding to two decimals, away from zero: 5.125 becomes 5.13, so a value just above
            // a class limit is not rounded down into it.
            double Fvd = Math.Round(anker.LoadFv[Pointload.kN], 2, MidpointRounding.AwayFromZero);            
            double ds_gamma = 1.0;
            double delta_Hxv = 0;
            // Stays 0 unless a 5 or 5Z block sets it, so every other type has no fallback offset.
            double dLoadT = 0.0;
            // Static loads use factor 1.0 and any other load type uses 1.35. The class limits
            // below are scaled by the same factor. Example: a dynamic load group of 10 gives dgr
            // 13.5. That exceeds LS8 = 10.8 but fits LS11 = 15.525, so the class is 11.5.
            if (loadtyp == ELoadType.StaticLoad)
                ds_gamma = 1.0;
            else
                ds_gamma = 1.35;
            delta_Hxv = 0.0;
            // The LoadGroup on entry acts as a minimum class. Example, static: LoadGroup 16 and
            // Fvd 3 give dgr 16 and class 16. LoadGroup 8 and Fvd 9.3 give dgr 9.3 and class 11.5.
            double dgr = anker.LoadGroup[Pointload.kN] * ds_gamma;
            // The class must carry at least the design load, so dgr never drops below Fvd.
            if (dgr < Fvd) dgr = Fvd;

            // Sets the 9-character prefix that getComponetOrderNo expects.
            if (anker.OBDETIA_type == EAnchorType.OBDETIA_3 || anker.OBDETIA_type == EAnchorType.OBDETIA_3_SL30)
                anker.orderNo = "0240.080.";
            else if (anker.OBDETIA_type == EAnchorType.OBDETIA_5 || anker.OBDETIA_type == EAnchorType.OBDETIA_5_SL30)
                anker.orderNo = "0240.030.";
            else if (anker.OBDETIA_type == EAnchorType.OBDETIA_5Z || anker.OBDETIA_type == EAnchorType.OBDETIA_5Z_SL30)
                anker.orderNo = "0240.060.";
            else if (anker.OBDETIA_type == EAnchorType.OBDETIA_5A || anker.OBDETIA_type == EAnchorType.OBDETIA_5A_SL30)
                anker.orderNo = "0240.040.";
            else if (anker.OBDETIA_type == EAnchorType.OBDETIA_5AZ || anker.OBDETIA_type == EAnchorType.OBDETIA_5AZ_SL30)
                anker.orderNo = "0240.070.";
            else if (anker.OBDETIA_type == EAnchorType.OBDETIA_5S || anker.OBDETIA_type == EAnchorType.OBDETIA_5S_SL30)
                anker.orderNo = "0240.050.";
            else if (anker.OBDETIA_type == EAnchorType.OBDETIA_S)
                anker.orderNo = "0240.090.";
            else if (anker.OBDETIA_type == EAnchorType.OBDETIA_ST)
                anker.orderNo = "0240.100.";
            else
                anker.orderNo = "";

            // Class limits in kN, scaled by ds_gamma. Each branch below uses <= its limit, so a
            // value exactly on a limit stays in the lower class.
            double LS5 = 5.0 * ds_gamma;
            double LS8 = 8.0 * ds_gamma;
            double LS11 = 11.5 * ds_gamma;
            double LS16 = 16.0 * ds_gamma;
            double LS22 = 22.0 * ds_gamma;
            double LS34 = 34.0 * ds_gamma;
            double LS46 = 46.0 * ds_gamma;
            // For loads that are not static, the limits become 6.75, 10.8, 15.525, 21.6, 29.7,
            // 45.9, 62.1 and 75.6.
            double LS56 = 56.0 * ds_gamma;

            // Same test as IsTypeSL30. SL30 types always take the first class branch, whatever the
            // load.
            bool bSigma = false;
            // bSigma, with a capital S, marks the SL30 types, while bsigma above is the
            // feasibility flag. Both are read further down for different purposes.
            if ((OBDETIA_type == EAnchorType.OBDETIA_3_SL30) || (OBDETIA_type == EAnchorType.OBDETIA_5_SL30) || (OBDETIA_type == EAnchorType.OBDETIA_5Z_SL30) || (OBDETIA_type == EAnchorType.OBDETIA_5S_SL30) || (OBDETIA_type == EAnchorType.OBDETIA_5A_SL30) || (OBDETIA_type == EAnchorType.OBDETIA_5AZ_SL30))
                bSigma = true;

            // If dgr exceeds LS56, no class branch runs. LoadGroup keeps its entry value and the
            // geometry fields keep their previous contents. For the listed types, the angle bands
            // further down then find no entry and clear bsigma.
            if ((dgr <= LS5) || (bSigma))
            {
                // Each class branch overwrites the embedment, edge distances, w, z and the
                // accessory labels. The type-specific blocks then set Thread, sz or ar, and the
                // default thread length dLoadT. Types without a block keep their earlier Thread,
                // ar and sz.
                anker.LoadGroup[Pointload.kN] = 5;
                // fmin, brmin and crmin are written in mm here and stored in cm in XML, so 70 mm
                // becomes "7".
                anker.fmin[Linear.mm] = 70; //dfmin5 = 70; 'Mindesteinbindung in mm
                anker.brmin[Linear.mm] = 50; // dbrmin5 = 50
                anker.crmin[Linear.mm] = 107; // dcrmin5 = 107

                anker.w[Linear.mm] = 107; // w5 = 107
                anker.z[Linear.mm] = 250; // Hardware für Zubehör gross
                anker.ebug = "ø6 x 250 mm";
                anker.rbug = "ø6 x 200 mm";

                // The SL30 variant uses a smaller minimum embedment and larger edge distances than
                // the plain 5 kN class.
                if (bSigma)
                {
                    anker.fmin[Linear.mm] = 30; // dfmin5 = 30 'Mindesteinbindung in mm
                    anker.brmin[Linear.mm] = 60; // dbrmin5 = 60
                    anker.crmin[Linear.mm] = 150; // dcrmin5 = 150
                }

                // OBDETIA_3, 5S, S and ST have no block here, so Thread is not set for them and
                // dLoadT stays 0.
                if (anker.OBDETIA_type == EAnchorType.OBDETIA_5 || anker.OBDETIA_type == EAnchorType.OBDETIA_5_SL30)
                {
                    anker.Thread = "13";
                    dLoadT = 14.75;
                }
                else if (anker.OBDETIA_type == EAnchorType.OBDETIA_5Z || anker.OBDETIA_type == EAnchorType.OBDETIA_5Z_SL30)
                {
                    // 5Z sets a fixed sz per class and shares the thread-length fallback of type
                    // 5.
                    anker.Thread = "8.5";
                    anker.sz[Linear.mm] = 120;
                    dLoadT = 14.75;
                }
                else if (anker.OBDETIA_type == EAnchorType.OBDETIA_5A || anker.OBDETIA_type == EAnchorType.OBDETIA_5A_SL30)
                {
                    // 5A sets ar but no dLoadT. 5A is also not in the TAB_STB_GEO query, so its
                    // offset dHvx stays 0.
                    anker.Thread = "11";
                    anker.ar[Linear.mm] = 110;
                }
                else if (anker.OBDETIA_type == EAnchorType.OBDETIA_5AZ || anker.OBDETIA_type == EAnchorType.OBDETIA_5AZ_SL30)
                {
                    anker.Thread = "8.5";
                    // 5AZ derives sz from the current ar and the load class just set, so LoadGroup
                    // has to be assigned before this call.
                    CalculateSzOf5AZ();
                }
            }
            else if (dgr <= LS8)
            {
                // Class 8 keeps the class 5 hardware length, labels and fmin. Only brmin, crmin
                // and w grow.
                anker.LoadGroup[Pointload.kN] = 8;
                anker.fmin[Linear.mm] = 70; // dfmin8 = 70 'Mindesteinbindung in mm
                anker.brmin[Linear.mm] = 60; // dbrmin8 = 60
                anker.crmin[Linear.mm] = 112; //dcrmin8 = 112

                anker.w[Linear.mm] = 116; // w8 = 116
                anker.z[Linear.mm] = 250; // ' Hardware für Zubehör gross
                anker.ebug = "ø6 x 250 mm";
                anker.rbug = "ø6 x 200 mm";

                if (anker.OBDETIA_type == EAnchorType.OBDETIA_5 || anker.OBDETIA_type == EAnchorType.OBDETIA_5_SL30)
                {
                    anker.Thread = "17";
                    dLoadT = 15.75;
                }
                else if (anker.OBDETIA_type == EAnchorType.OBDETIA_5Z || anker.OBDETIA_type == EAnchorType.OBDETIA_5Z_SL30)
                {
                    anker.Thread = "10.5";
                    anker.sz[Linear.mm] = 135;
                    dLoadT = 15.75;
                }
                else if (anker.OBDETIA_type == EAnchorType.OBDETIA_5A || anker.OBDETIA_type == EAnchorType.OBDETIA_5A_SL30)
                {
                    anker.Thread = "13";
                    anker.ar[Linear.mm] = 135;
                }
                else if (anker.OBDETIA_type == EAnchorType.OBDETIA_5AZ || anker.OBDETIA_type == EAnchorType.OBDETIA_5AZ_SL30)
                {
                    anker.Thread = "10.5";
                    // sz for 5AZ now comes from the class 8 list, so an ar that was valid at class
                    // 5 keeps its value but gets the class 8 length.
                    CalculateSzOf5AZ();
                }
            }
            else if (dgr <= LS11)
            {
                // 11.5 is exactly representable as a double, so the later == 11.5 tests match the
                // value stored here.
                anker.LoadGroup[Pointload.kN] = 11.5;
                anker.fmin[Linear.mm] = 80; // 'Mindesteinbindung in mm
                anker.brmin[Linear.mm] = 70;
                anker.crmin[Linear.mm] = 122;

                anker.w[Linear.mm] = 133;
                anker.z[Linear.mm] = 250;
                anker.ebug = "ø8 x 250 mm";
                anker.rbug = "ø8 x 200 mm";

                if (anker.OBDETIA_type == EAnchorType.OBDETIA_5 || anker.OBDETIA_type == EAnchorType.OBDETIA_5_SL30)
                {
                    anker.Thread = "21";
                    dLoadT = 19.25;
                }
                else if (anker.OBDETIA_type == EAnchorType.OBDETIA_5Z || anker.OBDETIA_type == EAnchorType.OBDETIA_5Z_SL30)
                {
                    anker.Thread = "12.5";
                    anker.sz[Linear.mm] = 160;
                    dLoadT = 19.25;
                }
                else if (anker.OBDETIA_type == EAnchorType.OBDETIA_5A || anker.OBDETIA_type == EAnchorType.OBDETIA_5A_SL30)
                {
                    anker.Thread = "17";
                    anker.ar[Linear.mm] = 155;
                }
                else if (anker.OBDETIA_type == EAnchorType.OBDETIA_5AZ || anker.OBDETIA_type == EAnchorType.OBDETIA_5AZ_SL30)
                {
                    anker.Thread = "12.5";
                    CalculateSzOf5AZ();
                }
            }
            else if (dgr <= LS16)
            {
                anker.LoadGroup[Pointload.kN] = 16;
                anker.fmin[Linear.mm] = 80;
                anker.brmin[Linear.mm] = 80;
                anker.crmin[Linear.mm] = 132;
                
                anker.w[Linear.mm] = 148;
                // From class 16 on, the hardware length grows past 250 mm and the labels change
                // with it.
                anker.z[Linear.mm] = 350;
                anker.ebug = "ø8 x 350 mm";
                anker.rbug = "ø8 x 250 mm";

                if (anker.OBDETIA_type == EAnchorType.OBDETIA_5 || anker.OBDETIA_type == EAnchorType.OBDETIA_5_SL30)
                {
                    anker.Thread = "21";
                    dLoadT = 21.5;
                }
                else if (anker.OBDETIA_type == EAnchorType.OBDETIA_5Z || anker.OBDETIA_type == EAnchorType.OBDETIA_5Z_SL30)
                {
                    anker.Thread = "12.5";
                    anker.sz[Linear.mm] = 160;
                    dLoadT = 21.5;
                }
                else if (anker.OBDETIA_type == EAnchorType.OBDETIA_5A || anker.OBDETIA_type == EAnchorType.OBDETIA_5A_SL30)
                {
                    anker.Thread = "21";
                    anker.ar[Linear.mm] = 210;
                }
                else if (anker.OBDETIA_type == EAnchorType.OBDETIA_5AZ || anker.OBDETIA_type == EAnchorType.OBDETIA_5AZ_SL30)
                {
                    anker.Thread = "12.5";
                    CalculateSzOf5AZ();
                }
            }
            else if (dgr <= LS22)
            {
                // Class 22 keeps crmin at 132 like class 16, while brmin, fmin, w and z all grow.
                anker.LoadGroup[Pointload.kN] = 22;
                anker.fmin[Linear.mm] = 90;
                anker.brmin[Linear.mm] = 100;
                anker.crmin[Linear.mm] = 132;

                anker.w[Linear.mm] = 151;
                anker.z[Linear.mm] = 400;
                anker.ebug = "ø8 x 400 mm";
                anker.rbug = "ø10 x 250 mm";

                if (anker.OBDETIA_type == EAnchorType.OBDETIA_5 || anker.OBDETIA_type == EAnchorType.OBDETIA_5_SL30)
                {
                    anker.Thread = "21";
                    dLoadT = 23.5;
                }
                else if (anker.OBDETIA_type == EAnchorType.OBDETIA_5Z || anker.OBDETIA_type == EAnchorType.OBDETIA_5Z_SL30)
                {
                    anker.Thread = "16.5";
                    anker.sz[Linear.mm] = 170;
                    dLoadT = 23.5;
                }
                else if (anker.OBDETIA_type == EAnchorType.OBDETIA_5A || anker.OBDETIA_type == EAnchorType.OBDETIA_5A_SL30)
                {
                    anker.Thread = "21";
                    anker.ar[Linear.mm] = 210;
                }
                else if (anker.OBDETIA_type == EAnchorType.OBDETIA_5AZ || anker.OBDETIA_type == EAnchorType.OBDETIA_5AZ_SL30)
                {
                    anker.Thread = "16.5";
                    CalculateSzOf5AZ();
                }
            }
            else if (dgr <= LS34)
            {
                // The labels from this class on describe bent hardware, and rbug changes to a
                // larger diameter.
                anker.LoadGroup[Pointload.kN] = 34;
                anker.fmin[Linear.mm] = 100;
                anker.brmin[Linear.mm] = 110;
                anker.crmin[Linear.mm] = 160;
                
                anker.w[Linear.mm] = 164;
                anker.z[Linear.mm] = 500;
                anker.ebug = "ø10 x 500, 25 mm abgekröpft";
                anker.rbug = "ø12 x 300 mm";

                if (anker.OBDETIA_type == EAnchorType.OBDETIA_5 || anker.OBDETIA_type == EAnchorType.OBDETIA_5_SL30)
                {
                    anker.Thread = "25";
                    dLoadT = 27.75;
                }
                else if (anker.OBDETIA_type == EAnchorType.OBDETIA_5Z || anker.OBDETIA_type == EAnchorType.OBDETIA_5Z_SL30)
                {
                    anker.Thread = "22.5";
                    anker.sz[Linear.mm] = 190;
                    dLoadT = 27.75;
                }
                else if (anker.OBDETIA_type == EAnchorType.OBDETIA_5A || anker.OBDETIA_type == EAnchorType.OBDETIA_5A_SL30)
                {
                    anker.Thread = "25";
                    anker.ar[Linear.mm] = 260;
                }
                else if (anker.OBDETIA_type == EAnchorType.OBDETIA_5AZ || anker.OBDETIA_type == EAnchorType.OBDETIA_5AZ_SL30)
                {
                    anker.Thread = "22.5";
                    CalculateSzOf5AZ();
                }
            }
            else if (dgr <= LS46)
            {
                anker.LoadGroup[Pointload.kN] = 46;
                anker.fmin[Linear.mm] = 115;
                anker.brmin[Linear.mm] = 140;
                anker.crmin[Linear.mm] = 180;

                anker.w[Linear.mm] = 166;
                anker.z[Linear.mm] = 500;
                anker.ebug = "ø12 x 500 mm, 42 mm abgekröpft";
                anker.rbug = "ø16 x 350 mm";

                if (anker.OBDETIA_type == EAnchorType.OBDETIA_5 || anker.OBDETIA_type == EAnchorType.OBDETIA_5_SL30)
                {
                    anker.Thread = "28";
                    dLoadT = 34.0;
                }
                else if (anker.OBDETIA_type == EAnchorType.OBDETIA_5Z || anker.OBDETIA_type == EAnchorType.OBDETIA_5Z_SL30)
                {
                    anker.Thread = "25";
                    anker.sz[Linear.mm] = 250;
                    dLoadT = 34.0;
                }
                else if (anker.OBDETIA_type == EAnchorType.OBDETIA_5A || anker.OBDETIA_type == EAnchorType.OBDETIA_5A_SL30)
                {
                    // -999 marks ar as unbounded. CalculateSzOf5AZ reads a negative ar the same
                    // way.
                    anker.ar[Linear.mm] = -999;
                }
                else if (anker.OBDETIA_type == EAnchorType.OBDETIA_5AZ || anker.OBDETIA_type == EAnchorType.OBDETIA_5AZ_SL30)
                {
                    // 5AZ gets no Thread at class 46 or 56, and neither does 5A, so both keep the
                    // thread they had before the run.
                    CalculateSzOf5AZ();
                }
            }
            else if (dgr <= LS56)
            {
                anker.LoadGroup[Pointload.kN] = 56;
                anker.fmin[Linear.mm] = 125;
                anker.brmin[Linear.mm] = 150;
                anker.crmin[Linear.mm] = 180;

                anker.w[Linear.mm] = 173;
                anker.z[Linear.mm] = 600;
                anker.ebug = "ø12 x 600 mm, 52 mm abgekröpft";
                anker.rbug = "ø16 x 400 mm";

                if (anker.OBDETIA_type == EAnchorType.OBDETIA_5 || anker.OBDETIA_type == EAnchorType.OBDETIA_5_SL30)
                {
                    anker.Thread = "31";
                    dLoadT = 35.25;
                }
                else if (anker.OBDETIA_type == EAnchorType.OBDETIA_5Z || anker.OBDETIA_type == EAnchorType.OBDETIA_5Z_SL30)
                {
                    anker.Thread = "25";
                    anker.sz[Linear.mm] = 315;
                    dLoadT = 35.25;
                }
                else if (anker.OBDETIA_type == EAnchorType.OBDETIA_5A || anker.OBDETIA_type == EAnchorType.OBDETIA_5A_SL30)
                {
                    anker.ar[Linear.mm] = -999;
                }
                else if (anker.OBDETIA_type == EAnchorType.OBDETIA_5AZ || anker.OBDETIA_type == EAnchorType.OBDETIA_5AZ_SL30)
                {
                    CalculateSzOf5AZ();
                }
            }

            // dLoadT is the fallback. A matching TAB_STB_GEO row replaces it below. For types
            // without a dLoadT it stays 0.
            double dHvx = dLoadT;

            // Only these types read an offset from TAB_STB_GEO. OBDETIA3 takes its offsets from
            // TAB_OBDETIA3_GEO, and 5A and 5AZ use none.
            if (anker.OBDETIA_type == EAnchorType.OBDETIA_5 || anker.OBDETIA_type == EAnchorType.OBDETIA_5_SL30 || anker.OBDETIA_type == EAnchorType.OBDETIA_5Z || anker.OBDETIA_type == EAnchorType.OBDETIA_5Z_SL30 || anker.OBDETIA_type == EAnchorType.OBDETIA_5S || anker.OBDETIA_type == EAnchorType.OBDETIA_5S_SL30 || anker.OBDETIA_type == EAnchorType.OBDETIA_S || anker.OBDETIA_type == EAnchorType.OBDETIA_ST)
            {
                // Substring(8) drops the "OBDETIA-" prefix after "-SL30" is removed, so "OBDETIA-5Z-SL30"
                // queries TYP "5Z". The class is written with F1 in the invariant culture, giving
                // "11.5" and never "11,5".
                string sqlStr = string.Format("select * from TAB_STB_GEO where TYP = \"{0}\" AND Laststufe_kN = {1}",
                                              anker.ObdetiaStr.Replace("-SL30", "").Substring(8),
                                              anker.LoadGroup[Pointload.kN].ToString("F1", System.Globalization.CultureInfo.InvariantCulture));
                // A null table, or one without rows, leaves the dLoadT fallback in place.
                DataTable dt = DataBaseService.readDataTable(sqlStr, "TAB_STB_GEO");
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Only the first row is read, even if the query returns several.
                    DataRow dr = dt.Rows[0];
                    // The cast assumes Hxv_m is a double column. Another numeric type throws
                    // InvalidCastException.
                    dHvx = (double)dr["Hxv_m"];
                }
            }

            // The user's hx is saved here because the branches below overwrite it. The
            // IsSpecialLength block restores it.
            double dHx = anker.hx[Linear.mm];
            double dBr_abg = 0.0;
            double dP_abg = 0.0;
            if ((anker.OBDETIA_type == EAnchorType.OBDETIA_3) ||
                (anker.OBDETIA_type == EAnchorType.OBDETIA_3_SL30))
            {
                // Keyed by class alone, with the class text formatted in the same invariant way as
                // the TAB_STB_GEO query.
                string sqlStr = string.Format("select * from TAB_OBDETIA3_GEO where Laststufe_kN = {0}",
                                   anker.LoadGroup[Pointload.kN].ToString("F1", System.Globalization.CultureInfo.InvariantCulture));
                DataTable dt = DataBaseService.readDataTable(sqlStr, "TAB_OBDETIA3_GEO");
                if (dt != null && dt.Rows.Count > 0)
                {
                    DataRow dr = dt.Rows[0];
                    // If no row is found, P and bRT stay 0 and the OBDETIA3 offset delta_Hxv becomes
                    // 0.
                    dP_abg = (double)dr["P"];
                    dBr_abg = (double)dr["bRT"];
                }
            }

            double dAlpha;
            dAlpha = anker.hx[Linear.mm];

            // Starts at 25 and is replaced wherever a nominal angle is found. It is then copied
            // into Alpha.
            double dAlphaMin = 25;
            // Reset so that an unmatched load leaves AlphaN at 0.
            m_alphaN = 0;
            if (anker.OBDETIA_type == EAnchorType.OBDETIA_3 || anker.OBDETIA_type == EAnchorType.OBDETIA_3_SL30)
            {

                // For OBDETIA3 the nominal angle depends only on load: 25° up to class 16 (26° for
                // SL30), 22.5° up to 34, and 20° up to 56. Above that, bsigma marks the result as
                // not feasible.
                if (dgr <= LS16)
                {
                    m_alphaN = 25;

                    if (anker.IsTypeSL30)
                        m_alphaN = 26;
                }
                else if (dgr <= LS34)
                {
                    m_alphaN = 22.5;
                }
                else if (dgr <= LS56)
                {
                    m_alphaN = 20.0;
                }
                else
                {
                    // Above LS56 there is no angle. αN stays 0, Alpha becomes 0 in the next step,
                    // and hx is left as it was.
                    bsigma = false;
                }

                // Alpha first takes αN, because the offset below is based on it. With αN at 0 the
                // tangent is 0 and the division gives infinity or NaN, but the guard that follows
                // keeps that value out of hx.
                anker.Alpha = m_alphaN;
                // Example with bRT 30 and P 50 at 25°: 30 / 0.4663 = 64.3, so the offset is 64.3 −
                // 50 = 14.3.
                double dalpha_rechnen = dBr_abg / Math.Tan(anker.Alpha * Math.PI / 180.0);
                // Offset between the hanger geometry and the hx reference, from the table values:
                // bRT / tan(alpha) − P.
                delta_Hxv = dalpha_rechnen - dP_abg;
                // hx = cavity / tan(αN) + offset, rounded up to the next 5 mm. Rounding up
                // lengthens hx, which makes the real angle at or below αN. Example: cavity 120, αN
                // 25°, offset 0 gives 257.3, rounded to 260. Then alpha = atan(120 / 260) = 24.8°.
                // Without a nominal angle, hx keeps its value and Alpha stays 0.
                if (m_alphaN > 0)
                {
                    anker.hx[Linear.mm] = anker.Cavity / Math.Tan(anker.AlphaN * Math.PI / 180.0) + delta_Hxv;
                    anker.hx[Linear.mm] = Math.Ceiling(anker.hx[Linear.mm] / 5) * 5;
                    // dAlpha and dAlphaMin get the same value. Because hx was rounded up, the
                    // resulting angle does not exceed αN when the cavity is positive.
                    dAlpha = Math.Atan(dCav / (anker.hx[Linear.mm] - delta_Hxv)) * 180.0 / Math.PI;
                    dAlphaMin = Math.Atan(dCav / (anker.hx[Linear.mm] - delta_Hxv)) * 180.0 / Math.PI;
                    anker.Alpha = dAlphaMin;
                }
            }
            else if (anker.OBDETIA_type == EAnchorType.OBDETIA_5 || anker.OBDETIA_type == EAnchorType.OBDETIA_5_SL30 || anker.OBDETIA_type == EAnchorType.OBDETIA_5Z || anker.OBDETIA_type == EAnchorType.OBDETIA_5Z_SL30 || anker.OBDETIA_type == EAnchorType.OBDETIA_5S || anker.OBDETIA_type == EAnchorType.OBDETIA_5S_SL30 || anker.OBDETIA_type == EAnchorType.OBDETIA_S || anker.OBDETIA_type == EAnchorType.OBDETIA_ST)
            {
                // OBDETIA5 and 5Z (and 5S, S, ST): the nominal angle comes from cavity band and load class. Narrower
                // cavities get flatter angles, and a row with no entry marks the load as
                // infeasible for that cavity. The hx values set in these tables are replaced by
                // the formula after the bands.
                if (dCav < 70)
                {
                    // For types that are not SL30, dgr here is the same value that chose the
                    // class, so each row matches the class set above. Classes 5 and 8 share one
                    // row in this band.
                    if (dgr <= LS5)
                    {
                        m_alphaN = 18.5;
                        anker.hx[Linear.mm] = 185;
                    }
                    else if (dgr <= LS8)
                    {
                        m_alphaN = 18.5;
                        anker.hx[Linear.mm] = 185;
                    }
                    else if (dgr <= LS11)
                    {
                        m_alphaN = 16.5;
                        anker.hx[Linear.mm] = 210;
                    }
                    else if (dgr <= LS16)
                    {
                        m_alphaN = 14.5;
                        anker.hx[Linear.mm] = 240;
                    }
                    else if (dgr <= LS22)
                    {
                        m_alphaN = 13.5;
                        anker.hx[Linear.mm] = 260;
                    }
                    else
                    {
                        // Cavities under 70 have no angle above class 22, so such a load is
                        // infeasible whatever the type in this group.
                        bsigma = false;
                    }
                }
                else if (dCav < 80)
                {
                    if (dgr <= LS5)
                    {
                        m_alphaN = 21.5;
                        anker.hx[Linear.mm] = 180;
                    }
                    else if (dgr <= LS8)
                    {
                        m_alphaN = 21.5;
                        anker.hx[Linear.mm] = 180;
                    }
                    else if (dgr <= LS11)
                    {
                        m_alphaN = 19;
                        anker.hx[Linear.mm] = 210;
                    }
                    else if (dgr <= LS16)
                    {
                        m_alphaN = 17;
                        anker.hx[Linear.mm] = 235;
                    }
                    else if (dgr <= LS22)
                    {
                        m_alphaN = 15.5;
                        anker.hx[Linear.mm] = 260;
                    }
                    else if (dgr <= LS34)
                    {
                        // From cavity 70 up, class 34 gets an angle, and the bands that follow
                        // extend further.
                        m_alphaN = 14;
                        anker.hx[Linear.mm] = 285;
                    }
                    else
                    {
                        bsigma = false;
                    }
                }
                else if (dCav < 90)
                {
                    if (dgr <= LS5)
                    {
                        m_alphaN = 25;
                        anker.hx[Linear.mm] = 175;
                    }
                    else if (dgr <= LS8)
                    {
                        m_alphaN = 25;
                        anker.hx[Linear.mm] = 175;
                    }
                    else if (dgr <= LS11)
                    {
                        m_alphaN = 22;
                        anker.hx[Linear.mm] = 205;
                    }
                    else if (dgr <= LS16)
                    {
                        m_alphaN = 19.5;
                        anker.hx[Linear.mm] = 230;
                    }
                    else if (dgr <= LS22)
                    {
                        m_alphaN = 18.0;
                        anker.hx[Linear.mm] = 255;
                    }
                    else if (dgr <= LS34)
                    {
                        m_alphaN = 16.0;
                        anker.hx[Linear.mm] = 285;
                    }
                    else
                    {
                        bsigma = false;
                    }
                }
                else if (dCav < 100)
                {
                    if (dgr <= LS5)
                    {
                        m_alphaN = 25;
                        anker.hx[Linear.mm] = 200;
                    }
                    else if (dgr <= LS8)
                    {
                        m_alphaN = 25;
                        anker.hx[Linear.mm] = 195;
                    }
                    else if (dgr <= LS11)
                    {
                        m_alphaN = 25;
                        anker.hx[Linear.mm] = 200;
                    }
                    else if (dgr <= LS16)
                    {
                        m_alphaN = 22.5;
                        anker.hx[Linear.mm] = 225;
                    }
                    else if (dgr <= LS22)
                    {
                        m_alphaN = 20;
                        anker.hx[Linear.mm] = 250;
                    }
                    else if (dgr <= LS34)
                    {
                        m_alphaN = 18.5;
                        anker.hx[Linear.mm] = 280;
                    }
                    else
                    {
                        bsigma = false;
                    }
                }
                else if (dCav < 110)
                {
                    if (dgr <= LS5)
                    {
                        m_alphaN = 25;
                        anker.hx[Linear.mm] = 220;
                    }
                    else if (dgr <= LS8)
                    {
                        m_alphaN = 25;
                        anker.hx[Linear.mm] = 215;
                    }
                    else if (dgr <= LS11)
                    {
                        m_alphaN = 25;
                        anker.hx[Linear.mm] = 220;
                    }
                    else if (dgr <= LS16)
                    {
                        m_alphaN = 25;
                        anker.hx[Linear.mm] = 220;
                    }
                    else if (dgr <= LS22)
                    {
                        m_alphaN = 22.5;
                        anker.hx[Linear.mm] = 245;
                    }
                    else if (dgr <= LS34)
                    {
                        m_alphaN = 20.5;
                        anker.hx[Linear.mm] = 275;
                    }
                    else if (dgr <= LS46)
                    {
                        // Class 46 first appears for cavities from 100 up. Below that it is
                        // infeasible for these types.
                        m_alphaN = 16;
                        anker.hx[Linear.mm] = 380;
                    }
                    else
                    {
                        bsigma = false;
                    }
                }
                else if (dCav < 120)
                {
                    if (dgr <= LS5)
                    {
                        m_alphaN = 25;
                        anker.hx[Linear.mm] = 240;
                    }
                    else if (dgr <= LS8)
                    {
                        m_alphaN = 25;
                        anker.hx[Linear.mm] = 240;
                    }
                    else if (dgr <= LS11)
                    {
                        m_alphaN = 25;
                        anker.hx[Linear.mm] = 240;
                    }
                    else if (dgr <= LS16)
                    {
                        m_alphaN = 25;
                        anker.hx[Linear.mm] = 245;
                    }
                    else if (dgr <= LS22)
                    {
                        m_alphaN = 22.5;
                        anker.hx[Linear.mm] = 270;
                    }
                    else if (dgr <= LS34)
                    {
                        m_alphaN = 22.5;
                        anker.hx[Linear.mm] = 270;
                    }
                    else if (dgr <= LS46)
                    {
                        m_alphaN = 18;
                        anker.hx[Linear.mm] = 365;
                    }
                    else if (dgr <= LS56)
                    {
                        m_alphaN = 15;
                        anker.hx[Linear.mm] = 450;
                    }
                    else
                    {
                        bsigma = false;
                    }
                }
                else if (dCav == 120)
                {
                    // Exact comparison: 119.9 falls into the band before and 120.5 into the band
                    // after.
                    if (dgr <= LS5)
                    {
                        m_alphaN = 25;
                        anker.hx[Linear.mm] = 265;
                    }
                    else if (dgr <= LS8)
                    {
                        m_alphaN = 25;
                        anker.hx[Linear.mm] = 260;
                    }
                    else if (dgr <= LS11)
                    {
                        m_alphaN = 25;
                        anker.hx[Linear.mm] = 265;
                    }
                    else if (dgr <= LS16)
                    {
                        m_alphaN = 25;
                        anker.hx[Linear.mm] = 265;
                    }
                    else if (dgr <= LS22)
                    {
                        m_alphaN = 22.5;
                        anker.hx[Linear.mm] = 290;
                    }
                    else if (dgr <= LS34)
                    {
                        m_alphaN = 22.5;
                        anker.hx[Linear.mm] = 295;
                    }
                    else if (dgr <= LS46)
                    {
                        m_alphaN = 20;
                        anker.hx[Linear.mm] = 365;
                    }
                    else if (dgr <= LS56)
                    {
                        m_alphaN = 17;
                        anker.hx[Linear.mm] = 450;
                    }
                    else
                    {
                        bsigma = false;
                    }
                }
                else
                {
                    // For cavities above 120, αN depends only on the class. The hx is listed per
                    // 10 mm step, and cavities above the last listed step set no hx here.
                    if (dgr <= LS5)
                    {
                        // Above 120 the nominal angle depends only on the class. A cavity of 125
                        // uses the ≤ 130 row, and 135 uses the ≤ 140 row.
                        m_alphaN = 25;
                        if (dCav <= 130) anker.hx[Linear.mm] = 285;
                        else if (dCav <= 140) anker.hx[Linear.mm] = 305;
                        else if (dCav <= 150) anker.hx[Linear.mm] = 325;
                        else if (dCav <= 160) anker.hx[Linear.mm] = 350;
                        else if (dCav <= 170) anker.hx[Linear.mm] = 370;
                        else if (dCav <= 180) anker.hx[Linear.mm] = 390;
                        else if (dCav <= 190) anker.hx[Linear.mm] = 415;
                        else if (dCav <= 200) anker.hx[Linear.mm] = 435;
                        else if (dCav <= 210) anker.hx[Linear.mm] = 455;
                        else if (dCav <= 220) anker.hx[Linear.mm] = 475;
                        else if (dCav <= 230) anker.hx[Linear.mm] = 495;
                        else if (dCav <= 240) anker.hx[Linear.mm] = 520;
                        else if (dCav <= 250) anker.hx[Linear.mm] = 540;
                        else if (dCav <= 260) anker.hx[Linear.mm] = 560;
                        else if (dCav <= 270) anker.hx[Linear.mm] = 580;
                        else if (dCav <= 280) anker.hx[Linear.mm] = 605;
                    }
                    else if (dgr <= LS8)
                    {
                        m_alphaN = 25;
                        if (dCav <= 130) anker.hx[Linear.mm] = 280;
                        else if (dCav <= 140) anker.hx[Linear.mm] = 305;
                        else if (dCav <= 150) anker.hx[Linear.mm] = 325;
                        else if (dCav <= 160) anker.hx[Linear.mm] = 345;
                        else if (dCav <= 170) anker.hx[Linear.mm] = 370;
                        else if (dCav <= 180) anker.hx[Linear.mm] = 390;
                        else if (dCav <= 190) anker.hx[Linear.mm] = 410;
                        else if (dCav <= 200) anker.hx[Linear.mm] = 430;
                        else if (dCav <= 210) anker.hx[Linear.mm] = 450;
                        else if (dCav <= 220) anker.hx[Linear.mm] = 475;
                        else if (dCav <= 230) anker.hx[Linear.mm] = 495;
                        else if (dCav <= 240) anker.hx[Linear.mm] = 515;
                        else if (dCav <= 250) anker.hx[Linear.mm] = 540;
                        else if (dCav <= 260) anker.hx[Linear.mm] = 560;
                        else if (dCav <= 270) anker.hx[Linear.mm] = 580;
                        else if (dCav <= 280) anker.hx[Linear.mm] = 605;


                    }
                    else if (dgr <= LS11)
                    {
                        m_alphaN = 25;
                        if (dCav <= 130) anker.hx[Linear.mm] = 285;
                        else if (dCav <= 140) anker.hx[Linear.mm] = 305;
                        else if (dCav <= 150) anker.hx[Linear.mm] = 325;
                        else if (dCav <= 160) anker.hx[Linear.mm] = 350;
                        else if (dCav <= 170) anker.hx[Linear.mm] = 370;
                        else if (dCav <= 180) anker.hx[Linear.mm] = 390;
                        else if (dCav <= 190) anker.hx[Linear.mm] = 415;
                        else if (dCav <= 200) anker.hx[Linear.mm] = 435;
                        else if (dCav <= 210) anker.hx[Linear.mm] = 455;
                        else if (dCav <= 220) anker.hx[Linear.mm] = 475;
                        else if (dCav <= 230) anker.hx[Linear.mm] = 500;
                        else if (dCav <= 240) anker.hx[Linear.mm] = 520;
                        else if (dCav <= 250) anker.hx[Linear.mm] = 540;
                        else if (dCav <= 260) anker.hx[Linear.mm] = 560;
                        else if (dCav <= 270) anker.hx[Linear.mm] = 585;
                        else if (dCav <= 280) anker.hx[Linear.mm] = 605;
                        else if (dCav <= 290) anker.hx[Linear.mm] = 625;
                    }
                    else if (dgr <= LS16)
                    {
                        m_alphaN = 25;
                        if (dCav <= 130) anker.hx[Linear.mm] = 285;
                        else if (dCav <= 140) anker.hx[Linear.mm] = 310;
                        else if (dCav <= 150) anker.hx[Linear.mm] = 330;
                        else if (dCav <= 160) anker.hx[Linear.mm] = 350;
                        else if (dCav <= 170) anker.hx[Linear.mm] = 375;
                        else if (dCav <= 180) anker.hx[Linear.mm] = 395;
                        else if (dCav <= 190) anker.hx[Linear.mm] = 415;
                        else if (dCav <= 200) anker.hx[Linear.mm] = 440;
                        else if (dCav <= 210) anker.hx[Linear.mm] = 460;
                        else if (dCav <= 220) anker.hx[Linear.mm] = 480;
                        else if (dCav <= 230) anker.hx[Linear.mm] = 500;
                        else if (dCav <= 240) anker.hx[Linear.mm] = 520;
                        else if (dCav <= 250) anker.hx[Linear.mm] = 545;
                        else if (dCav <= 260) anker.hx[Linear.mm] = 565;
                        else if (dCav <= 270) anker.hx[Linear.mm] = 585;
                        else if (dCav <= 280) anker.hx[Linear.mm] = 605;
                    }
                    else if (dgr <= LS22)
                    {
                        m_alphaN = 22.5;
                        if (dCav <= 130) anker.hx[Linear.mm] = 315;
                        else if (dCav <= 140) anker.hx[Linear.mm] = 340;
                        else if (dCav <= 150) anker.hx[Linear.mm] = 365;
                        else if (dCav <= 160) anker.hx[Linear.mm] = 390;
                        else if (dCav <= 170) anker.hx[Linear.mm] = 410;
                        else if (dCav <= 180) anker.hx[Linear.mm] = 435;
                        else if (dCav <= 190) anker.hx[Linear.mm] = 460;
                        else if (dCav <= 200) anker.hx[Linear.mm] = 485;
                        else if (dCav <= 210) anker.hx[Linear.mm] = 510;
                        else if (dCav <= 220) anker.hx[Linear.mm] = 535;
                        else if (dCav <= 230) anker.hx[Linear.mm] = 560;
                        else if (dCav <= 240) anker.hx[Linear.mm] = 580;
                        else if (dCav <= 250) anker.hx[Linear.mm] = 605;
                        else if (dCav <= 260) anker.hx[Linear.mm] = 630;
                        else if (dCav <= 270) anker.hx[Linear.mm] = 655;
                        else if (dCav <= 280) anker.hx[Linear.mm] = 680;
                        else if (dCav <= 290) anker.hx[Linear.mm] = 705;
                        else if (dCav <= 300) anker.hx[Linear.mm] = 730;
                        else if (dCav <= 310) anker.hx[Linear.mm] = 755;
                        else if (dCav <= 320) anker.hx[Linear.mm] = 775;
                        else if (dCav <= 330) anker.hx[Linear.mm] = 800;
                    }
                    else if (dgr <= LS34)
                    {
                        m_alphaN = 22.5;
                        if (dCav <= 130) anker.hx[Linear.mm] = 320;
                        else if (dCav <= 140) anker.hx[Linear.mm] = 340;
                        else if (dCav <= 150) anker.hx[Linear.mm] = 365;
                        else if (dCav <= 160) anker.hx[Linear.mm] = 390;
                        else if (dCav <= 170) anker.hx[Linear.mm] = 415;
                        else if (dCav <= 180) anker.hx[Linear.mm] = 440;
                        else if (dCav <= 190) anker.hx[Linear.mm] = 460;
                        else if (dCav <= 200) anker.hx[Linear.mm] = 485;
                        else if (dCav <= 210) anker.hx[Linear.mm] = 505;
                        else if (dCav <= 220) anker.hx[Linear.mm] = 530;
                        else if (dCav <= 230) anker.hx[Linear.mm] = 555;
                        else if (dCav <= 240) anker.hx[Linear.mm] = 580;
                        else if (dCav <= 250) anker.hx[Linear.mm] = 605;
                        else if (dCav <= 260) anker.hx[Linear.mm] = 630;
                        else if (dCav <= 270) anker.hx[Linear.mm] = 655;
                        else if (dCav <= 280) anker.hx[Linear.mm] = 680;
                        else if (dCav <= 290) anker.hx[Linear.mm] = 705;
                        else if (dCav <= 300) anker.hx[Linear.mm] = 725;
                        else if (dCav <= 310) anker.hx[Linear.mm] = 750;
                    }
                    else if (dgr <= LS46)
                    {
                        m_alphaN = 20;
                        if (dCav <= 130) anker.hx[Linear.mm] = 375;
                        else if (dCav <= 140) anker.hx[Linear.mm] = 385;
                        else if (dCav <= 150) anker.hx[Linear.mm] = 410;
                        else if (dCav <= 160) anker.hx[Linear.mm] = 435;
                        else if (dCav <= 170) anker.hx[Linear.mm] = 465;
                        else if (dCav <= 180) anker.hx[Linear.mm] = 490;
                        else if (dCav <= 190) anker.hx[Linear.mm] = 520;
                        else if (dCav <= 200) anker.hx[Linear.mm] = 545;
                        else if (dCav <= 210) anker.hx[Linear.mm] = 570;
                        else if (dCav <= 220) anker.hx[Linear.mm] = 585;
                        else if (dCav <= 230) anker.hx[Linear.mm] = 620;
                        else if (dCav <= 240) anker.hx[Linear.mm] = 650;
                        else if (dCav <= 250) anker.hx[Linear.mm] = 675;
                        else if (dCav <= 260) anker.hx[Linear.mm] = 705;
                        else if (dCav <= 270) anker.hx[Linear.mm] = 730;
                        else if (dCav <= 280) anker.hx[Linear.mm] = 760;
                        else if (dCav <= 290) anker.hx[Linear.mm] = 785;
                        else if (dCav <= 300) anker.hx[Linear.mm] = 815;
                        else if (dCav <= 310) anker.hx[Linear.mm] = 840;
                        else if (dCav <= 320) anker.hx[Linear.mm] = 870;
                        else if (dCav <= 330) anker.hx[Linear.mm] = 895;

                    }
                    else if (dgr <= LS56)
                    {
                        m_alphaN = 20;
                        if (dCav <= 130) anker.hx[Linear.mm] = 450;
                        else if (dCav <= 140) anker.hx[Linear.mm] = 450;
                        else if (dCav <= 150) anker.hx[Linear.mm] = 450;
                        else if (dCav <= 160) anker.hx[Linear.mm] = 450;
                        else if (dCav <= 170) anker.hx[Linear.mm] = 465;
                        else if (dCav <= 180) anker.hx[Linear.mm] = 495;
                        else if (dCav <= 190) anker.hx[Linear.mm] = 520;
                        else if (dCav <= 200) anker.hx[Linear.mm] = 550;
                        else if (dCav <= 210) anker.hx[Linear.mm] = 575;
                        else if (dCav <= 220) anker.hx[Linear.mm] = 600;
                        else if (dCav <= 230) anker.hx[Linear.mm] = 625;
                        else if (dCav <= 240) anker.hx[Linear.mm] = 655;
                        else if (dCav <= 250) anker.hx[Linear.mm] = 680;
                        else if (dCav <= 260) anker.hx[Linear.mm] = 710;
                        else if (dCav <= 270) anker.hx[Linear.mm] = 735;
                        else if (dCav <= 280) anker.hx[Linear.mm] = 765;
                        else if (dCav <= 290) anker.hx[Linear.mm] = 790;
                        else if (dCav <= 300) anker.hx[Linear.mm] = 820;
                        else if (dCav <= 310) anker.hx[Linear.mm] = 845;
                        else if (dCav <= 320) anker.hx[Linear.mm] = 875;
                        else if (dCav <= 330) anker.hx[Linear.mm] = 905;
                        else if (dCav <= 340) anker.hx[Linear.mm] = 930;
                        else if (dCav <= 350) anker.hx[Linear.mm] = 960;

                    }
                    else
                    {
                        // For SL30 types the bands still read the original dgr, so a large load
                        // can clear bsigma here even though the class was forced to 5. αN is then
                        // set to 26, and the SL30 return further down does not read bsigma. The
                        // flag only stops a special length from being restored.
                        bsigma = false;
                    }

                }

                // SL30 always uses 26°, overriding the band value.
                if (anker.IsTypeSL30)
                    m_alphaN = 26;

                // Same construction as OBDETIA3, with dHvx as the offset. Example: cavity 120, αN 25°,
                // dHvx 14.75 gives 257.3 + 14.75 = 272.1, rounded to 275. Then alpha = atan(120 /
                // 260.25) = 24.75°. Without a nominal angle, hx keeps its value and Alpha is 0.
                if (m_alphaN > 0)
                {
                    // Example with the 5Z fallback of 21.5 at class 16, cavity 95 and αN 22.5: 95
                    // / 0.4142 = 229.4, plus 21.5 is 250.9, rounded up to 255. Alpha = atan(95 /
                    // 233.5) = 22.1°.
                    anker.hx[Linear.mm] = dCav / Math.Tan(m_alphaN * Math.PI / 180.0) + dHvx;
                    anker.hx[Linear.mm] = Math.Ceiling(anker.hx[Linear.mm] / 5) * 5;
                    dAlpha = Math.Atan(dCav / (anker.hx[Linear.mm] - dHvx)) * 180.0 / Math.PI;
                    dAlphaMin = Math.Atan(dCav / (anker.hx[Linear.mm] - dHvx)) * 180 / Math.PI;
                    anker.Alpha = dAlphaMin;
                }
                else
                    anker.Alpha = 0;
            }
            else if (anker.OBDETIA_type == EAnchorType.OBDETIA_5A || anker.OBDETIA_type == EAnchorType.OBDETIA_5A_SL30 || anker.OBDETIA_type == EAnchorType.OBDETIA_5AZ || anker.OBDETIA_type == EAnchorType.OBDETIA_5AZ_SL30)
            {
                // OBDETIA5A and 5AZ bands. Above class 34, only OBDETIA5AZ gets an angle; every other type
                // in this group is marked infeasible.
                if (dCav < 70)
                {
                    if (dgr <= LS5)
                    {
                        m_alphaN = 18.5;
                        anker.hx[Linear.mm] = 170;
                    }
                    else if (dgr <= LS8)
                    {
                        m_alphaN = 18.5;
                        anker.hx[Linear.mm] = 195;
                    }
                    else if (dgr <= LS11)
                    {
                        m_alphaN = 16.5;
                        anker.hx[Linear.mm] = 210;
                    }
                    else if (dgr <= LS16)
                    {
                        m_alphaN = 14.5;
                        anker.hx[Linear.mm] = 240;
                    }
                    else if (dgr <= LS22)
                    {
                        m_alphaN = 13.5;
                        anker.hx[Linear.mm] = 250;
                    }
                    else
                    {
                        bsigma = false;
                    }
                }
                else if (dCav < 80)
                {
                    if (dgr <= LS5)
                    {
                        m_alphaN = 21.5;
                        anker.hx[Linear.mm] = 165;
                    }
                    else if (dgr <= LS8)
                    {
                        m_alphaN = 21.5;
                        anker.hx[Linear.mm] = 190;
                    }
                    else if (dgr <= LS11)
                    {
                        m_alphaN = 19;
                        anker.hx[Linear.mm] = 210;
                    }
                    else if (dgr <= LS16)
                    {
                        m_alphaN = 17;
                        anker.hx[Linear.mm] = 240;
                    }
                    else if (dgr <= LS22)
                    {
                        m_alphaN = 15.5;
                        anker.hx[Linear.mm] = 250;
                    }
                    else if (dgr <= LS34)
                    {
                        m_alphaN = 14;
                        anker.hx[Linear.mm] = 280;
                    }
                    else
                        bsigma = false;
                }
                else if (dCav < 90)
                {
                    if (dgr <= LS5)
                    {
                        m_alphaN = 25;
                        anker.hx[Linear.mm] = 160;
                    }
                    else if (dgr <= LS8)
                    {
                        m_alphaN = 25;
                        anker.hx[Linear.mm] = 180;
                    }
                    else if (dgr <= LS11)
                    {
                        m_alphaN = 22;
                        anker.hx[Linear.mm] = 210;
                    }
                    else if (dgr <= LS16)
                    {
                        m_alphaN = 19.5;
                        anker.hx[Linear.mm] = 240;
                    }
                    else if (dgr <= LS22)
                    {
                        m_alphaN = 18;
                        anker.hx[Linear.mm] = 250;
                    }
                    else if (dgr <= LS34)
                    {
                        m_alphaN = 16;
                        anker.hx[Linear.mm] = 275;
                    }
                    else
                    {
                        bsigma = false;
                    }
                }
                else if (dCav < 100)
                {
                    if (dgr <= LS5)
                    {
                        m_alphaN = 25;
                        anker.hx[Linear.mm] = 180;
                    }
                    else if (dgr <= LS8)
                    {
                        m_alphaN = 25;
                        anker.hx[Linear.mm] = 175;
                    }
                    else if (dgr <= LS11)
                    {
                        m_alphaN = 25;
                        anker.hx[Linear.mm] = 205;
                    }
                    else if (dgr <= LS16)
                    {
                        m_alphaN = 22.5;
                        anker.hx[Linear.mm] = 240;
                    }
                    else if (dgr <= LS22)
                    {

                        m_alphaN = 20;
                        anker.hx[Linear.mm] = 255;
                    }
                    else if (dgr <= LS34)
                    {
                        m_alphaN = 18.5;
                        anker.hx[Linear.mm] = 275;
                    }
                    else
                    {
                        bsigma = false;
                    }
                }
                else if (dCav < 110)
                {
                    if (dgr <= LS5)
                    {
                        m_alphaN = 25;
                        anker.hx[Linear.mm] = 200;
                    }
                    else if (dgr <= LS8)
                    {
                        m_alphaN = 25;
                        anker.hx[Linear.mm] = 195;
                    }
                    else if (dgr <= LS11)
                    {
                        m_alphaN = 25;
                        anker.hx[Linear.mm] = 200;
                    }
                    else if (dgr <= LS16)
                    {
                        m_alphaN = 25;
                        anker.hx[Linear.mm] = 230;
                    }
                    else if (dgr <= LS22)
                    {
                        m_alphaN = 22.5;
                        anker.hx[Linear.mm] = 250;
                    }
                    else if (dgr <= LS34)
                    {
                        m_alphaN = 20.5;
                        anker.hx[Linear.mm] = 275;
                    }
                    else if (anker.OBDETIA_type == EAnchorType.OBDETIA_5AZ && dgr <= LS46)
                    {
                        // No hx is listed for this entry. The formula after the bands sets hx from
                        // αN.
                        m_alphaN = 16;
                    }
                    else
                    {
                        bsigma = false;
                    }
                }
                else if (dCav < 120)
                {
                    if (dgr <= LS5)
                    {
                        m_alphaN = 25;
                        anker.hx[Linear.mm] = 220;
                    }
                    else if (dgr <= LS8)
                    {
                        m_alphaN = 25;
                        anker.hx[Linear.mm] = 220;
                    }
                    else if (dgr <= LS11)
                    {
                        m_alphaN = 25;
                        anker.hx[Linear.mm] = 220;
                    }
                    else if (dgr <= LS16)
                    {
                        m_alphaN = 25;
                        anker.hx[Linear.mm] = 225;
                    }
                    else if (dgr <= LS22)
                    {
                        m_alphaN = 22.5;
                        anker.hx[Linear.mm] = 240;
                    }
                    else if (dgr <= LS34)
                    {
                        m_alphaN = 22.5;
                        anker.hx[Linear.mm] = 270;
                    }
                    else if (anker.OBDETIA_type == EAnchorType.OBDETIA_5AZ && dgr <= LS46)
                    {
                        m_alphaN = 18;
                    }
                    else if (anker.OBDETIA_type == EAnchorType.OBDETIA_5AZ && dgr <= LS56)
                    {
                        m_alphaN = 15;
                    }
                    else
                    {
                        bsigma = false;
                    }
                }
                else if (dCav == 120)
                {
                    if (dgr <= LS5)
                    {
                        m_alphaN = 25;
                        anker.hx[Linear.mm] = 245;
                    }
                    else if (dgr <= LS8)
                    {
                        m_alphaN = 25;
                        anker.hx[Linear.mm] = 240;
                    }
                    else if (dgr <= LS11)
                    {
                        m_alphaN = 25;
                        anker.hx[Linear.mm] = 240;
                    }
                    else if (dgr <= LS16)
                    {
                        m_alphaN = 25;
                        anker.hx[Linear.mm] = 240;
                    }
                    else if (dgr <= LS22)
                    {
                        m_alphaN = 22.5;
                        anker.hx[Linear.mm] = 265;
                    }
                    else if (dgr <= LS34)
                    {
                        m_alphaN = 22.5;
                        anker.hx[Linear.mm] = 265;
                    }
                    else if (anker.OBDETIA_type == EAnchorType.OBDETIA_5AZ && dgr <= LS46)
                    {
                        m_alphaN = 20;
                    }
                    else if (anker.OBDETIA_type == EAnchorType.OBDETIA_5AZ && dgr <= LS56)
                    {
                        m_alphaN = 17;
                    }
                    else
                    {
                        bsigma = false;
                    }
                }
                else
                {
                    if (dgr <= LS5)
                    {
                        m_alphaN = 25;
                        if (dCav <= 130) anker.hx[Linear.mm] = 265;
                        else if (dCav <= 140) anker.hx[Linear.mm] = 285;
                        else if (dCav <= 150) anker.hx[Linear.mm] = 305;
                        else if (dCav <= 160) anker.hx[Linear.mm] = 330;
                        else if (dCav <= 170) anker.hx[Linear.mm] = 350;
                        else if (dCav <= 180) anker.hx[Linear.mm] = 370;
                        else if (dCav <= 190) anker.hx[Linear.mm] = 395;
                        else if (dCav <= 200) anker.hx[Linear.mm] = 415;
                        else if (dCav <= 210) anker.hx[Linear.mm] = 440;
                        else if (dCav <= 220) anker.hx[Linear.mm] = 460;
                        else if (dCav <= 230) anker.hx[Linear.mm] = 480;
                        else if (dCav <= 240) anker.hx[Linear.mm] = 505;
                        else if (dCav <= 250) anker.hx[Linear.mm] = 525;
                        else if (dCav <= 260) anker.hx[Linear.mm] = 545;
                        else if (dCav <= 270) anker.hx[Linear.mm] = 565;
                        else if (dCav <= 280) anker.hx[Linear.mm] = 590;
                    }
                    else if (dgr <= LS8)
                    {
                        m_alphaN = 25;
                        if (dCav <= 130) anker.hx[Linear.mm] = 260;
                        else if (dCav <= 140) anker.hx[Linear.mm] = 280;
                        else if (dCav <= 150) anker.hx[Linear.mm] = 305;
                        else if (dCav <= 160) anker.hx[Linear.mm] = 325;
                        else if (dCav <= 170) anker.hx[Linear.mm] = 350;
                        else if (dCav <= 180) anker.hx[Linear.mm] = 370;
                        else if (dCav <= 190) anker.hx[Linear.mm] = 390;
                        else if (dCav <= 200) anker.hx[Linear.mm] = 415;
                        else if (dCav <= 210) anker.hx[Linear.mm] = 435;
                        else if (dCav <= 220) anker.hx[Linear.mm] = 460;
                        else if (dCav <= 230) anker.hx[Linear.mm] = 480;
                        else if (dCav <= 240) anker.hx[Linear.mm] = 500;
                        else if (dCav <= 250) anker.hx[Linear.mm] = 525;
                        else if (dCav <= 260) anker.hx[Linear.mm] = 545;
                        else if (dCav <= 270) anker.hx[Linear.mm] = 565;
                        else if (dCav <= 280) anker.hx[Linear.mm] = 590;

                    }
                    else if (dgr <= LS11)
                    {
                        m_alphaN = 25;
                        if (dCav <= 130) anker.hx[Linear.mm] = 260;
                        else if (dCav <= 140) anker.hx[Linear.mm] = 280;
                        else if (dCav <= 150) anker.hx[Linear.mm] = 305;
                        else if (dCav <= 160) anker.hx[Linear.mm] = 325;
                        else if (dCav <= 170) anker.hx[Linear.mm] = 345;
                        else if (dCav <= 180) anker.hx[Linear.mm] = 365;
                        else if (dCav <= 190) anker.hx[Linear.mm] = 385;
                        else if (dCav <= 200) anker.hx[Linear.mm] = 410;
                        else if (dCav <= 210) anker.hx[Linear.mm] = 435;
                        else if (dCav <= 220) anker.hx[Linear.mm] = 455;
                        else if (dCav <= 230) anker.hx[Linear.mm] = 480;
                        else if (dCav <= 240) anker.hx[Linear.mm] = 500;
                        else if (dCav <= 250) anker.hx[Linear.mm] = 520;
                        else if (dCav <= 260) anker.hx[Linear.mm] = 540;
                        else if (dCav <= 270) anker.hx[Linear.mm] = 565;
                        else if (dCav <= 280) anker.hx[Linear.mm] = 585;
                        else if (dCav <= 290) anker.hx[Linear.mm] = 605;

                    }
                    else if (dgr <= LS16)
                    {
                        m_alphaN = 25;
                        if (dCav <= 130) anker.hx[Linear.mm] = 260;
                        else if (dCav <= 140) anker.hx[Linear.mm] = 285;
                        else if (dCav <= 150) anker.hx[Linear.mm] = 305;
                        else if (dCav <= 160) anker.hx[Linear.mm] = 325;
                        else if (dCav <= 170) anker.hx[Linear.mm] = 345;
                        else if (dCav <= 180) anker.hx[Linear.mm] = 370;
                        else if (dCav <= 190) anker.hx[Linear.mm] = 390;
                        else if (dCav <= 200) anker.hx[Linear.mm] = 410;
                        else if (dCav <= 210) anker.hx[Linear.mm] = 435;
                        else if (dCav <= 220) anker.hx[Linear.mm] = 455;
                        else if (dCav <= 230) anker.hx[Linear.mm] = 475;
                        else if (dCav <= 240) anker.hx[Linear.mm] = 495;
                        else if (dCav <= 250) anker.hx[Linear.mm] = 520;
                        else if (dCav <= 260) anker.hx[Linear.mm] = 540;
                        else if (dCav <= 270) anker.hx[Linear.mm] = 560;
                        else if (dCav <= 280) anker.hx[Linear.mm] = 580;
                        else if (dCav <= 290) anker.hx[Linear.mm] = 605;
                    }
                    else if (dgr <= LS22)
                    {
                        m_alphaN = 22.5;
                        if (dCav <= 130) anker.hx[Linear.mm] = 290;
                        else if (dCav <= 140) anker.hx[Linear.mm] = 315;
                        else if (dCav <= 150) anker.hx[Linear.mm] = 335;
                        else if (dCav <= 160) anker.hx[Linear.mm] = 360;
                        else if (dCav <= 170) anker.hx[Linear.mm] = 385;
                        else if (dCav <= 180) anker.hx[Linear.mm] = 410;
                        else if (dCav <= 190) anker.hx[Linear.mm] = 435;
                        else if (dCav <= 200) anker.hx[Linear.mm] = 460;
                        else if (dCav <= 210) anker.hx[Linear.mm] = 485;
                        else if (dCav <= 220) anker.hx[Linear.mm] = 510;
                        else if (dCav <= 230) anker.hx[Linear.mm] = 535;
                        else if (dCav <= 240) anker.hx[Linear.mm] = 555;
                        else if (dCav <= 250) anker.hx[Linear.mm] = 580;
                        else if (dCav <= 260) anker.hx[Linear.mm] = 605;
                        else if (dCav <= 270) anker.hx[Linear.mm] = 630;
                        else if (dCav <= 280) anker.hx[Linear.mm] = 655;
                        else if (dCav <= 290) anker.hx[Linear.mm] = 680;
                        else if (dCav <= 300) anker.hx[Linear.mm] = 705;
                        else if (dCav <= 310) anker.hx[Linear.mm] = 730;
                        else if (dCav <= 320) anker.hx[Linear.mm] = 750;
                        else if (dCav <= 330) anker.hx[Linear.mm] = 775;
                    }
                    else if (dgr <= LS34)
                    {
                        m_alphaN = 22.5;
                        if (dCav <= 130) anker.hx[Linear.mm] = 290;
                        else if (dCav <= 140) anker.hx[Linear.mm] = 315;
                        else if (dCav <= 150) anker.hx[Linear.mm] = 335;
                        else if (dCav <= 160) anker.hx[Linear.mm] = 360;
                        else if (dCav <= 170) anker.hx[Linear.mm] = 385;
                        else if (dCav <= 180) anker.hx[Linear.mm] = 410;
                        else if (dCav <= 190) anker.hx[Linear.mm] = 435;
                        else if (dCav <= 200) anker.hx[Linear.mm] = 460;
                        else if (dCav <= 210) anker.hx[Linear.mm] = 475;
                        else if (dCav <= 220) anker.hx[Linear.mm] = 500;
                        else if (dCav <= 230) anker.hx[Linear.mm] = 525;
                        else if (dCav <= 240) anker.hx[Linear.mm] = 550;
                        else if (dCav <= 250) anker.hx[Linear.mm] = 575;
                        else if (dCav <= 260) anker.hx[Linear.mm] = 600;
                        else if (dCav <= 270) anker.hx[Linear.mm] = 625;
                        else if (dCav <= 280) anker.hx[Linear.mm] = 650;
                        else if (dCav <= 290) anker.hx[Linear.mm] = 675;
                        else if (dCav <= 300) anker.hx[Linear.mm] = 695;
                        else if (dCav <= 310) anker.hx[Linear.mm] = 720;
                    }
                    else if (anker.OBDETIA_type == EAnchorType.OBDETIA_5AZ && dgr <= LS56)
                    {
                        // Classes 46 and 56 share 20° here for cavities above 120, and only 5AZ
                        // reaches this entry.
                        m_alphaN = 20;
                    }
                    else
                    {
                        bsigma = false;
                    }
                }

                // The override comes after the bands, so 26° replaces any band value. It applies
                // even when the band cleared bsigma.
                if (anker.IsTypeSL30)
                    m_alphaN = 26;

                if (m_alphaN > 0)
                {
                    // dHvx is always 0 in this group, so hx is the cavity over tan(αN), rounded up
                    // to 5. Example: cavity 100 at 25° gives 214.45, rounded to 215, and Alpha =
                    // atan(100 / 215) = 24.94°.
                    anker.hx[Linear.mm] = dCav / Math.Tan(m_alphaN * Math.PI / 180.0) + dHvx;
                    anker.hx[Linear.mm] = Math.Ceiling(anker.hx[Linear.mm] / 5) * 5;
                    dAlpha = Math.Atan(dCav / (anker.hx[Linear.mm] - dHvx)) * 180.0 / Math.PI;
                    dAlphaMin = Math.Atan(dCav / (anker.hx[Linear.mm] - dHvx)) * 180.0 / Math.PI;
                    anker.Alpha = dAlphaMin;
                }
                else
                    anker.Alpha = 0;
            }

            // With a user length, hx is put back and Alpha is recomputed from it, but only when a
            // nominal angle was found. For OBDETIA3 the table offsets enter as (cavity + bRT) / (hx +
            // P).
            if (anker.IsSpecialLength && bsigma)
            {
                // dHx was read before the bands ran, so it is the hx held on entry, which is the
                // user's length.
                anker.hx[Linear.mm] = dHx;
                if ((anker.OBDETIA_type == EAnchorType.OBDETIA_3 || anker.OBDETIA_type == EAnchorType.OBDETIA_3_SL30))
                {
                    // Example: cavity 120, bRT 30, P 50 and hx 300 give atan(150 / 350) = 23.2°.
                    dAlpha = Math.Atan((dCav + dBr_abg) / (dHx + dP_abg)) * 180.0 / Math.PI;
                }
                else
                {
                    // If dHx equals dHvx with a positive cavity, the division gives infinity and
                    // the angle is 90°. For 5A and 5AZ, dHvx is 0, so this is atan(cavity / hx).
                    dAlpha = Math.Atan(dCav / (dHx - dHvx)) * 180.0 / Math.PI;
                }
                // Alpha may now exceed αN. The reduction factor below is what accounts for a
                // steeper angle.
                anker.Alpha = dAlpha;
            }

            // Reference angle of the chosen class: 25° by default, 22.5° for 22 and 34, and 20°
            // for 46 and 56. The reduction factor compares the real angle against it.
            double Alpha_abg = 25;
            // Exact comparisons against the class set above. Any other value keeps the 25°
            // default.
            if (anker.LoadGroup[Pointload.kN] == 22 || anker.LoadGroup[Pointload.kN] == 34)
                Alpha_abg = 22.5;
            else if (anker.LoadGroup[Pointload.kN] == 46 || anker.LoadGroup[Pointload.kN] == 56)
                Alpha_abg = 20;

            // Recomputed from the class actually chosen, so capacity now means class × gamma
            // rather than the design load.
            dgr = anker.LoadGroup[Pointload.kN] * ds_gamma;
            // Upper limit on loads that may trigger a class step-up: LS34 for OBDETIA5A (its ar runs
            // out above that), LS56 otherwise.
            double dLoadTabg = anker.OBDETIA_type == EAnchorType.OBDETIA_5A ? LS34 : LS56;
            // Only SL30 types take this branch. It returns by itself and never raises the class.
            if (bSigma)
            {
                dLoadTabg = LS5;
                // dgr is reset to the 5 kN class times gamma: 5.0 for static loads and 6.75
                // otherwise.
                dgr = 5.0 * ds_gamma;
                // Fixed offsets are added to the position: ev = y + 40 and rand = x − 100, both in
                // mm.
                double ev = anker.y[Linear.mm] + 40;
                // Both positions are read in mm here, although XML keeps them in cm.
                double rand = anker.x[Linear.mm] - 100;
                // Large distances (ev ≥ 650, rand ≥ 200, sum ≥ 1300): k is interpolated linearly
                // between 1.00 at 25°, 0.96 at 30°, 0.90 at 35°, 0.83 at 40° and 0.73 at 45°.
                // Example: 27.5° gives 0.04 / 5 × 2.5 + 0.96 = 0.98. An angle outside 25–45°
                // returns false with Alpha left unchanged.
                if ((ev >= 650) && (rand >= 200) && ((ev + rand) >= 1300))
                {
                    // Alpha here is the final angle, after any special-length recomputation. At
                    // 30° the second segment gives 0.06 / 5 × 5 + 0.90 = 0.96, so neighbouring
                    // segments meet at their knots.
                    if ((anker.Alpha >= 25) && (anker.Alpha < 30))
                        m_k = (1.0 - 0.96) / 5.0 * (30.0 - anker.Alpha) + 0.96;
                    else if ((anker.Alpha >= 30) && (anker.Alpha < 35))
                        m_k = (0.96 - 0.90) / 5.0 * (35.0 - anker.Alpha) + 0.90;
                    else if ((anker.Alpha >= 35) && (anker.Alpha < 40))
                        m_k = (0.90 - 0.83) / 5.0 * (40.0 - anker.Alpha) + 0.83;
                    else if ((anker.Alpha >= 40) && (anker.Alpha <= 45))
                        m_k = (0.83 - 0.73) / 5.0 * (45.0 - anker.Alpha) + 0.73;
                    else
                        return false;
                    // Capacity is capped at 6.75. Example: ev = rand = 650, s2 = 1000 gives
                    // min(650, 407) = 407. Then 0.35 × (650 + 186 + 407) × 30 / 1000 / 1.4 / 1.5 =
                    // 6.215.
                    dgr = Math.Min(6.75, 0.35 * (Math.Min(ev, rand) + 186.0 + Math.Min(1.00 * ev, s2 / 2 - 93)) * 30.0 / 1000.0 / 1.4 / 1.5);
                }
                else
                {
                    // Smaller distances: the ev/rand terms are capped at 160 and 200, and the
                    // result is normalised by 6.75. k then also absorbs cos(Alpha), and dgr (5 ×
                    // gamma) is scaled by it below.
                    double dvh_gr_f = 0.58 * (Math.Min(Math.Min(ev, rand), 160.0) + 186.0 + Math.Min(1.00 * Math.Min(ev, 200.0), s2 / 2 - 93.0)) * 30.0 / 1000.0 / 1.4 / 1.5 / 6.75;

                    // When the service is registered and enabled, the larger of this factor and
                    // the uncapped 0.35 factor is used. Without it, only the 0.58 form applies.
                    IPlusService plusService = ApplicationServices.getService<IPlusService>();
                    // The service is looked up on every call, and Enabled is read only when one is
                    // found.
                    if (plusService != null)
                    {
                        if (plusService.Enabled)
                        {
                            dvh_gr_f = Math.Max(dvh_gr_f, 0.35 * (Math.Min(ev, rand) + 186.0 + Math.Min(1.00 * ev, s2 / 2.0 - 93.0)) * 30.0 / 1000.0 / 1.4 / 1.5 / 6.75);
                        }
                    }

                    // Example: y 100, x 240 and s2 400 give ev = rand = 140, and min(140, 200)
                    // against 107 gives 107. Then 0.58 × (140 + 186 + 107) × 30 / 1000 / 1.4 / 1.5
                    // / 6.75 = 0.5315, and at 25° k = 0.5315 × 0.9063 = 0.4817.
                    m_k = dvh_gr_f * Math.Cos(anker.Alpha * (Math.PI / 180.0));
                }

                // In the static case of that example, dgr becomes 5 × 0.4817 = 2.41, so any Fvd
                // above 2.41 fails. In the large-distance branch the capped capacity is also
                // scaled by k, for example 6.215 × 0.98 = 6.09.
                dgr *= m_k;
                // For SL30 there is no step-up; a design load above the reduced capacity fails
                // outright.
                if (Fvd > dgr)
                {
                    // On failure Alpha is set to 0, while hx, the class and k stay as computed.
                    anker.Alpha = 0.0;
                    return false;
                }
                else
                    return true;

            }
            else
            {
                // k = tan(reference angle) / tan(real angle). A steeper real angle gives k < 1 and
                // reduces capacity. A flatter one gives k > 1, which is not applied, so capacity
                // is never raised. Example: 25° against 30° gives 0.4663 / 0.5774 = 0.808.
                m_k = (Math.Tan(Alpha_abg * (Math.PI / 180.0)) /
                            Math.Tan(anker.Alpha * (Math.PI / 180.0)));
                // k is stored even when it is not applied, so FactorK can read above 1, or
                // infinity when Alpha is 0. Example: 5A with cavity 120 at 24.78° against 25°
                // gives 0.4663 / 0.4615 = 1.010, and dgr is unchanged.
                if (m_k < 1.0)
                    dgr = dgr * m_k;
                // When the reduced capacity is too small but the load is within the type's range,
                // the class is raised one step and the whole design is rerun. The rerun starts
                // again from that class, since dgr is floored at the new LoadGroup × gamma.
                if ((Fvd > dgr) && (Fvd <= dLoadTabg))
                {
                    // Example, static: class 5 with a special length giving 30° yields k 0.808 and
                    // dgr 4.04. An Fvd of 4.5 exceeds that, so the class becomes 8, and the rerun
                    // starts from dgr 8, which already covers 4.5.
                    if (anker.LoadGroup[Pointload.kN] == 5)
                        anker.LoadGroup[Pointload.kN] = 8;
                    else if (anker.LoadGroup[Pointload.kN] == 8)
                        anker.LoadGroup[Pointload.kN] = 11.5;
                    else if (anker.LoadGroup[Pointload.kN] == 11.5)
                        anker.LoadGroup[Pointload.kN] = 16;
                    else if (anker.LoadGroup[Pointload.kN] == 16)
                        anker.LoadGroup[Pointload.kN] = 22;
                    else if (anker.LoadGroup[Pointload.kN] == 22)
                        anker.LoadGroup[Pointload.kN] = 34;
                    else if (anker.LoadGroup[Pointload.kN] == 34)
                        anker.LoadGroup[Pointload.kN] = 46;
                    else if (anker.LoadGroup[Pointload.kN] == 46)
                        anker.LoadGroup[Pointload.kN] = 56;
                    else if (anker.LoadGroup[Pointload.kN] == 56)
                    {
                        // At class 56 there is no larger class, so the run fails with Alpha set to
                        // 0.
                        anker.Alpha = 0.0;
                        return false;
                    }

                    // Alpha and the result come from the rerun's own return.
                    return anker.Initialize(loadtyp, DataBaseService, s2);
                }
                // Reached when the reduced capacity suffices, or when the load lies above
                // dLoadTabg. The flag from the angle bands then decides the result.
                if (!bsigma)
                    anker.Alpha = 0;
                return bsigma;
            }
        }

        /// <summary>
        /// Sets the 5AZ sz from ar for the current class. An ar that is not in the class's list is
        /// snapped to the largest listed ar. A negative ar yields sz -999. Other types return
        /// without change.
        /// </summary>
        public void CalculateSzOf5AZ()
        {
            IFPAnchor anker = this;
            // The SL30 variant is included. Every other type leaves ar and sz untouched.
            if ((anker.OBDETIA_type != EAnchorType.OBDETIA_5AZ) && !(anker.OBDETIA_type == EAnchorType.OBDETIA_5AZ_SL30))
                return;

            // Exact matches on both class and ar. A fractional ar, such as 99.9, snaps to the
            // maximum.
            if (anker.LoadGroup[Pointload.kN] == 5)
            {
                // Example at class 5: ar 80 gives sz 190, and ar 90 is snapped to 100 with sz 210.
                // An ar of 0, as clearResults leaves it, is not negative and also snaps to 100.
                if (anker.ar[Linear.mm] == 60)
                    anker.sz[Linear.mm] = 175;
                else if (anker.ar[Linear.mm] == 80)
                    anker.sz[Linear.mm] = 190;
                else if (anker.ar[Linear.mm] == 100)
                    anker.sz[Linear.mm] = 210;
                else if (anker.ar[Linear.mm] < 0)
                    anker.sz[Linear.mm] = -999; // ar=-999 means infinite
                else
                {
                    anker.ar[Linear.mm] = 100;
                    anker.sz[Linear.mm] = 210;
                }

            }
            else if (anker.LoadGroup[Pointload.kN] == 8)
            {
                if (anker.ar[Linear.mm] == 60)
                    anker.sz[Linear.mm] = 190;
                else if (anker.ar[Linear.mm] == 80)
                    anker.sz[Linear.mm] = 205;
                else if (anker.ar[Linear.mm] == 100)
                    anker.sz[Linear.mm] = 225;
                else if (anker.ar[Linear.mm] < 0)
                    anker.sz[Linear.mm] = -999; // ar=-999 means infinite
                else
                {
                    anker.ar[Linear.mm] = 100;
                    anker.sz[Linear.mm] = 225;
                }

            }
            else if (anker.LoadGroup[Pointload.kN] == 11.5)
            {
                // From class 11.5 the list adds ar 120, and each larger class extends it further.
                if (anker.ar[Linear.mm] == 60)
                    anker.sz[Linear.mm] = 200;
                else if (anker.ar[Linear.mm] == 80)
                    anker.sz[Linear.mm] = 220;
                else if (anker.ar[Linear.mm] == 100)
                    anker.sz[Linear.mm] = 240;
                else if (anker.ar[Linear.mm] == 120)
                    anker.sz[Linear.mm] = 255;
                else if (anker.ar[Linear.mm] < 0)
                    anker.sz[Linear.mm] = -999; // ar=-999 means infinite
                else
                {
                    anker.ar[Linear.mm] = 120;
                    anker.sz[Linear.mm] = 255;
                }

            }
            else if (anker.LoadGroup[Pointload.kN] == 16)
            {
                if (anker.ar[Linear.mm] == 60)
                    anker.sz[Linear.mm] = 210;
                else if (anker.ar[Linear.mm] == 80)
                    anker.sz[Linear.mm] = 230;
                else if (anker.ar[Linear.mm] == 100)
                    anker.sz[Linear.mm] = 250;
                else if (anker.ar[Linear.mm] == 120)
                    anker.sz[Linear.mm] = 270;
                else if (anker.ar[Linear.mm] == 140)
                    anker.sz[Linear.mm] = 290;
                else if (anker.ar[Linear.mm] < 0)
                    anker.sz[Linear.mm] = -999; // ar=-999 means infinite
                else
                {
                    anker.ar[Linear.mm] = 140;
                    anker.sz[Linear.mm] = 290;
                }

            }
            else if (anker.LoadGroup[Pointload.kN] == 22)
            {
                // Class 22 has no entry for 60, so an ar of 60 carried over from a lower class
                // snaps to 160.
                if (anker.ar[Linear.mm] == 80)
                    anker.sz[Linear.mm] = 235;
                else if (anker.ar[Linear.mm] == 100)
                    anker.sz[Linear.mm] = 255;
                else if (anker.ar[Linear.mm] == 120)
                    anker.sz[Linear.mm] = 270;
                else if (anker.ar[Linear.mm] == 140)
                    anker.sz[Linear.mm] = 290;
                else if (anker.ar[Linear.mm] == 160)
                    anker.sz[Linear.mm] = 310;
                else if (anker.ar[Linear.mm] < 0)
                    anker.sz[Linear.mm] = -999; // ar=-999 means infinite
                else
                {
                    anker.ar[Linear.mm] = 160;
                    anker.sz[Linear.mm] = 310;
                }

            }
            else if (anker.LoadGroup[Pointload.kN] == 34)
            {
                // Class 34 starts at ar 100, so smaller values such as 60 or 80 snap to 200.
                if (anker.ar[Linear.mm] == 100)
                    anker.sz[Linear.mm] = 270;
                else if (anker.ar[Linear.mm] == 120)
                    anker.sz[Linear.mm] = 290;
                else if (anker.ar[Linear.mm] == 140)
                    anker.sz[Linear.mm] = 305;
                else if (anker.ar[Linear.mm] == 160)
                    anker.sz[Linear.mm] = 325;
                else if (anker.ar[Linear.mm] == 180)
                    anker.sz[Linear.mm] = 340;
                else if (anker.ar[Linear.mm] == 200)
                    anker.sz[Linear.mm] = 360;
                else if (anker.ar[Linear.mm] < 0)
                    anker.sz[Linear.mm] = -999; // ar=-999 means infinite
                else
                {
                    anker.ar[Linear.mm] = 200;
                    anker.sz[Linear.mm] = 360;
                }

            }
            else if (anker.LoadGroup[Pointload.kN] == 46)
            {
                if (anker.ar[Linear.mm] == 120)
                    anker.sz[Linear.mm] = 320;
                else if (anker.ar[Linear.mm] == 140)
                    anker.sz[Linear.mm] = 335;
                else if (anker.ar[Linear.mm] == 160)
                    anker.sz[Linear.mm] = 335;
                else if (anker.ar[Linear.mm] == 180)
                    anker.sz[Linear.mm] = 370;
                else if (anker.ar[Linear.mm] == 200)
                    anker.sz[Linear.mm] = 385;
                else if (anker.ar[Linear.mm] == 230)
                    anker.sz[Linear.mm] = 410;
                else if (anker.ar[Linear.mm] < 0)
                    anker.sz[Linear.mm] = -999; // ar=-999 means infinite
                else
                {
                    anker.ar[Linear.mm] = 230;
                    anker.sz[Linear.mm] = 410;
                }

            }
            else if (anker.LoadGroup[Pointload.kN] == 56)
            {
                // Class 56 starts at 140 and tops out at 280.
                if (anker.ar[Linear.mm] == 140)
                    anker.sz[Linear.mm] = 370;
                else if (anker.ar[Linear.mm] == 160)
                    anker.sz[Linear.mm] = 390;
                else if (anker.ar[Linear.mm] == 180)
                    anker.sz[Linear.mm] = 405;
                else if (anker.ar[Linear.mm] == 200)
                    anker.sz[Linear.mm] = 420;
                else if (anker.ar[Linear.mm] == 230)
                    anker.sz[Linear.mm] = 445;
                else if (anker.ar[Linear.mm] == 280)
                    anker.sz[Linear.mm] = 485;
                else if (anker.ar[Linear.mm] < 0)
                    anker.sz[Linear.mm] = -999; // ar=-999 means infinite
                else
                {
                    anker.ar[Linear.mm] = 280;
                    anker.sz[Linear.mm] = 485;
                }

            }
            else
            {
                // Any class outside the eight sets both ar and sz to -999.
                anker.ar[Linear.mm] = -999; // ar=-999 means infinite
                // Reached only when LoadGroup is none of the eight classes, for example 0 after
                // clearResults when this method is called directly.
                anker.sz[Linear.mm] = -999;
            }

        }

        /// <summary>
        /// Resets computed results without raising events. hx survives when IsSpecialLength is set,
        /// because it is user input there. fixingType is reset to Szilla only for OBDETIA3 types; the
        /// others keep theirs. m_k, position and cavity are not touched.
        /// </summary>
        public void clearResults()
        {
            // Zero is zero in every unit, so the unit used for each reset does not matter.
            m_loadgroup[Pointload.N] = 0;
            m_fvrd[Pointload.N] = 0;
            if (!m_bSpecialLength)
                m_hx[Linear.cm] = 0;
            m_alpha = 0;
            m_thread = "";
            // With LoadFv and LoadGroup both at 0, a following Initialize computes dgr 0 and picks
            // class 5.
            m_loadFv[Pointload.N] = 0;
            m_brmin[Linear.cm] = 0;
            m_crmin[Linear.cm] = 0;
            m_fmin[Linear.cm] = 0;
            m_z[Linear.cm] = 0;
            m_w[Linear.cm] = 0;
            m_ebug = "";
            m_rbug = "";
            if (OBDETIA_type == EAnchorType.OBDETIA_3 || OBDETIA_type == EAnchorType.OBDETIA_3_SL30)
                m_fixingType = EFixingArt.Szilla;
            m_fixingThread = "";
            m_orderNo = "";
            m_ar[Linear.mm] = 0;
            m_sz[Linear.mm] = 0;
            m_zopt[Linear.mm] = 0;
            m_zsel[Linear.mm] = 0;
            m_lb = "";
            // AlphaN reads 0 afterwards. The constructor's 25 is not restored.
            m_alphaN = 0;
        }

        /// <summary>
        /// Lookup key from Name plus the rounded sb_f, y and hx in mm, ar and sz (or "n/a" where
        /// the type has none), and fixingThread. Two anchors whose values round to the same
        /// integers share a key.
        /// </summary>
        public string DTKey(double sb_f)
        {
            // Name supplies type, class and the cavity rounded up to a multiple of 10, so cavities
            // 121 and 129 give the same key.
            string key = Name;
            // ar applies only to 5A/5AZ and sz only to 5Z/5AZ, so stale values on other types do
            // not change the key. The SL variants print "n/a" for both.
            key += string.Format("_{0:F0}_{1:F0}_{2:F0}_{3}_{4}_{5}", sb_f, y[Linear.mm], hx[Linear.mm],
                (OBDETIA_type == EAnchorType.OBDETIA_5A || OBDETIA_type == EAnchorType.OBDETIA_5AZ) ? ar[Linear.mm].ToString("F0") : "n/a",
                (OBDETIA_type == EAnchorType.OBDETIA_5Z || OBDETIA_type == EAnchorType.OBDETIA_5AZ) ? sz[Linear.mm].ToString("F0") : "n/a",
                fixingThread);
            // Example: Name "OBDETIA-5Z-G-8.0-120", sb_f 12.4, y 300, hx 275, sz 135 and an empty
            // fixingThread give "OBDETIA-5Z-G-8.0-120_12_300_275_n/a_135_".
            return key;
        }

        /// <summary>
        /// Subclasses return extra XML children here. The base adds nothing, so its output ends
        /// with the k element.
        /// </summary>
        protected virtual string appendString()
        {
            return string.Empty;
        }

        /// <summary>
        /// Called after every base field has been set, so an override can rely on those values.
        /// </summary>
        protected virtual void xmlValues(XmlNode xmlNode)
        {
        }

        /// <summary>
        /// Forwards changes from nested measurement values under their own property name, keeping
        /// the original event args.
        /// </summary>
        protected void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The sender is not passed on. Only the property name and the original args are
            // forwarded.
            this.firePropertyChanged(e.PropertyName, e);
        }
        
    }

}
