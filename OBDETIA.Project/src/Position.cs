/*
 * Models one structural position as a tree of sub-objects (common data, geometry, graphic,
 * material, loads, openings, strengthenings, two anchors, four spacer bolts and results) plus four
 * HFV strings, and keeps that whole tree observable. Each child property setter detaches its
 * handler from the old child, attaches it to the new one and raises its own change event carrying
 * the old and new value. Changes inside a child are re-raised with a dotted prefix such as
 * "Geometry.", so one subscriber on the position sees every nested change. The parameterless
 * constructor fills in defaults. The serialization constructor and GetObjectData persist the same
 * members under matching keys, and GetXMLValues and SetXMLValues write and read XML fragments in a
 * fixed order that the reader depends on.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using System.Xml;

using SellaVia;
using SellaVia.Data;
using OBDETIA.Contracts;

using SellaVia.Measurement;

using System.Runtime.Serialization;

namespace OBDETIA.Project
{


    /// <summary>
    /// GetObjectData and the protected constructor use the same key strings, so renaming or adding
    /// a key in one of them needs the same change in the other.
    /// </summary>
    [Serializable] 
    internal class Position : StructurePosition, IPosition
    {
        //Überprüfung der Bolzenarten
        public bool IsSL30ToUse
        {
            get
            {
                // True only for a thickness from 3 to 5 cm inclusive, read in centimetres from
                // Geometry.sb_f; for example 4 cm gives true, while 2.5 cm or 5.5 cm give false.
                return Geometry.sb_f[Linear.cm] <= 5 && Geometry.sb_f[Linear.cm] >= 3;
            }
        }

        #region INotifyPropertyChanged Members



        /// <summary>
        /// The field target keeps the event's backing delegate out of serialization, so subscribers
        /// are never stored and a deserialized position starts with none.
        /// </summary>
        [field: NonSerialized()]
        public event PropertyChangedEventHandler PropertyChanged = null;

        #endregion

        #region ICloneable Members

        #endregion

        #region Constructor

        /// <summary>
        /// Children are assigned through the properties rather than the fields, so each one has its
        /// change handler attached before the defaults below are written. The default writes then
        /// go through the fields, which by now point to the same objects.
        /// </summary>
        public Position()

        {

            Common = new Common();
            Geometry = new Geometry();
            Graphic = new Graphic();
            OpeningList = new NotifyPropertyChangedList<IOpening>();
            StrentheningList = new NotifyPropertyChangedList<IStrenthening>();
            Material = new Material();
            FPAnchorL = new FPAnchor();
            FPAnchorR = new FPAnchor();
            SpacerBoltTL = new SpacerBolt();
            SpacerBoltTR = new SpacerBolt();
            SpacerBoltBL = new SpacerBolt();
            SpacerBoltBR = new SpacerBolt();
            Loads = new PositionLoads();
            Results = new Results();


            // Anchors sit one fifth of the length in from their corner, measured from the
            // bottom-left and bottom-right base points. For example, a length of 500 cm puts both
            // anchors at x = 100 cm and y = 20 cm. The length is taken from Geometry as it stands
            // right after construction.
            anchorL.OBDETIA_type = EAnchorType.Chemisch;
            anchorL.x[Linear.cm] = Geometry.sb_l[Linear.cm] / 5;
            anchorL.y[Linear.cm] = 20;
            anchorL.refPt = EBasePt.BottomLeft;

            anchorR.OBDETIA_type = EAnchorType.Chemisch;
            anchorR.x[Linear.cm] = Geometry.sb_l[Linear.cm] / 5;
            anchorR.y[Linear.cm] = 20;
            anchorR.refPt = EBasePt.BottomRight;

            // Spacer bolt x values are derived from the anchor x, so the anchor lines above must
            // run first. Top bolts sit at anchor x minus 20 cm; with an anchor x of 100 cm that
            // gives 80 cm. A length of 100 cm gives an anchor x of 20 cm and therefore a top-bolt
            // x of 0.
            spacerboltTL.Kat = ESuportArt.Halterfrei;
            spacerboltTL.x[Linear.cm] = anchorL.x[Linear.cm] - 20;
            spacerboltTL.y[Linear.cm] = 15;
            spacerboltTL.refPt = EBasePt.BottomLeft;

            spacerboltTR.Kat = ESuportArt.Halterfrei;
            spacerboltTR.x[Linear.cm] = anchorR.x[Linear.cm] - 20;
            spacerboltTR.y[Linear.cm] = 15;
            spacerboltTR.refPt = EBasePt.BottomRight;

            // Bottom bolts are placed at anchor x minus 40 cm (60 cm for an anchor x of 100 cm)
            // and take their reference point from the top corners. The y of 15 cm is the same for
            // all four bolts.
            spacerboltBL.Kat = ESuportArt.Halterfrei;
            spacerboltBL.x[Linear.cm] = anchorL.x[Linear.cm] -40;
            spacerboltBL.y[Linear.cm] = 15;
            spacerboltBL.refPt = EBasePt.TopLeft;

            spacerboltBR.Kat = ESuportArt.Halterfrei;
            spacerboltBR.x[Linear.cm] = anchorR.x[Linear.cm]-40;
            spacerboltBR.y[Linear.cm] = 15;
            spacerboltBR.refPt = EBasePt.TopRight;

            Material.Concrete = "C30/37";

            // Default wind values are set in kN/m², for whatever Wd and Ws represent in
            // Loads.Windload.
            Loads.Windload.Wd[Distributedload.kN_m2] = 0.8;
            Loads.Windload.Ws[Distributedload.kN_m2] = 0.88;
            // Self weight is the volume times Material.SpecWeight, with all three lengths read in
            // metres; for example 5 m × 2 m × 0.04 m × 25 gives 10. It is computed once here, and
            // nothing in this class recalculates it when Geometry or Material changes later.
            Loads.Weight.Fd[Pointload.kN] =
                Geometry.sb_l[Linear.m] * 
                Geometry.sb_h[Linear.m] * 
                Geometry.sb_f[Linear.m] * 
                Material.SpecWeight
                ;
        }

        /// <summary>
        /// Rebuilds the position from the keys written by GetObjectData; the anchors are stored
        /// under AnchorL and AnchorR, not under their property names. Assigning through the
        /// properties reattaches the change handlers, which were not serialized. Anchors and spacer
        /// bolts are cast to the concrete FPAnchor and SpacerBolt types, so a stored value of any
        /// other implementing class throws InvalidCastException.
        /// </summary>
        protected Position(SerializationInfo info, StreamingContext context)
        {
            Name = info.GetString("Name");
            Common = (ICommon)info.GetValue("Common", typeof(ICommon));
            Geometry = (IGeometry)info.GetValue("Geometry", typeof(IGeometry));
            OpeningList = (INotifyPropertyChangedList<IOpening>)info.GetValue("OpeningList", typeof(INotifyPropertyChangedList<IOpening>));
            StrentheningList = (INotifyPropertyChangedList<IStrenthening>)info.GetValue("StrentheningList", typeof(INotifyPropertyChangedList<IStrenthening>));
            Graphic = (IGraphic)info.GetValue("Graphic", typeof(IGraphic));
            Material = (IMaterial)info.GetValue("Material", typeof(IMaterial));
            Loads = (ILoads)info.GetValue("Loads", typeof(ILoads));
            FPAnchorL = (FPAnchor)info.GetValue("AnchorL", typeof(FPAnchor));
            FPAnchorR = (FPAnchor)info.GetValue("AnchorR", typeof(FPAnchor));
            SpacerBoltTL = (SpacerBolt)info.GetValue("SpacerBoltTL", typeof(SpacerBolt));
            SpacerBoltTR = (SpacerBolt)info.GetValue("SpacerBoltTR", typeof(SpacerBolt));
            SpacerBoltBL = (SpacerBolt)info.GetValue("SpacerBoltBL", typeof(SpacerBolt));
            SpacerBoltBR = (SpacerBolt)info.GetValue("SpacerBoltBR", typeof(SpacerBolt));
            Results = (IResults)info.GetValue("Results", typeof(IResults));
            HFVTL = info.GetString("HFVTL");
            HFVTR = info.GetString("HFVTR");
            HFVBL = info.GetString("HFVBL");
            HFVBR = info.GetString("HFVBR");


        }


        #endregion
        /// <summary>
        /// The name is stored in the base class's Text. The event fires only when the string
        /// actually changes under ordinal comparison.
        /// </summary>
        public string Name
        {
            get
            {
                return base.Text;
            }
            set
            {
                if (!string.Equals(Name, value))
                {
                    string oldValue = Name;
                    string newValue = value;
                    base.Text = newValue;

                    firePropertyChanged("Name", oldValue, newValue);
                }
            }
        }

        #region Sets and Gets


        #region StructurePosition



        #endregion

        #region IPosition

        #region Data

        public ICommon Common
        {
            get
            {
                return common;
            }
            set
            {
                // Every child property uses this same pattern. Comparing by reference makes
                // assigning the same instance a no-op. Removing the handler from the old child
                // before the field changes and adding it to the new child afterwards stops the old
                // child from reporting into this position. Null is accepted on either side.
                if (!object.ReferenceEquals(this.Common, value))
                {
                    var oldValue = this.Common;
                    var newValue = value;
                    if (this.Common != null) this.Common.PropertyChanged -= OnCommonChanged;
                    this.common = newValue;
                    if (this.Common != null) this.Common.PropertyChanged += OnCommonChanged;
                    firePropertyChanged("Common", oldValue, newValue);
                }
            }
        }

        public IGeometry Geometry
        {
            get
            {
                return geometry;
            }
            set
            {
                if (!object.ReferenceEquals(this.Geometry, value))
                {
                    var oldValue = this.Geometry;
                    var newValue = value;
                    if (this.Geometry != null) this.Geometry.PropertyChanged -= OnGeometryChanged;
                    this.geometry = newValue;
                    if (this.Geometry != null) this.Geometry.PropertyChanged += OnGeometryChanged;
                    firePropertyChanged("Geometry", oldValue, newValue);
                }
            }
        }

        public INotifyPropertyChangedList<IOpening> OpeningList
        {
            get
            {
                return openinglist;
            }
            set
            {
                if (!object.ReferenceEquals(this.OpeningList, value))
                {
                    var oldValue = this.OpeningList;
                    var newValue = value;

                    if (this.OpeningList != null) this.OpeningList.PropertyChanged -= OnOpeningListChanged;
                    this.openinglist = newValue;
                    if (this.OpeningList != null) this.OpeningList.PropertyChanged += OnOpeningListChanged;
                    // List replacement is reported as Opening_List, with an underscore;
                    // OnOpeningListChanged uses the same name for changes to the list's content.
                    firePropertyChanged("Opening_List", oldValue, newValue);
                }
            }
        }

        public INotifyPropertyChangedList<IStrenthening> StrentheningList
        {
            get
            {
                return strentheninglist;
            }
            set
            {
                if (!object.ReferenceEquals(this.StrentheningList, value))
                {
                    var oldValue = this.StrentheningList;
                    var newValue = value;

                    if (this.StrentheningList != null) this.StrentheningList.PropertyChanged -= OnStrentheningListChanged;
                    this.strentheninglist = newValue;
                    if (this.StrentheningList != null) this.StrentheningList.PropertyChanged += OnStrentheningListChanged;

                    // Replacing the list is reported as StrentheningList, while content changes
                    // from OnStrentheningListChanged arrive as Strenthening_List. A listener
                    // interested in both cases has to watch both names.
                    firePropertyChanged("StrentheningList", oldValue, newValue);
                }
            }
        }

        public IGraphic Graphic
        {
            get
            {
                return graphic;
            }
            set
            {
                if (!ReferenceEquals(value, graphic))
                {
                    var oldValue = this.Graphic;
                    var newValue = value;
                    if (this.Graphic != null) this.Graphic.PropertyChanged -= OnGraphicChanged;
                    this.graphic = newValue;
                    if (this.Graphic != null) this.Graphic.PropertyChanged += OnGraphicChanged;
                    firePropertyChanged("Graphic", oldValue, newValue);
                }
            }
        }

        public ILoads Loads
        {
            get
            {
                return loads;
            }
            set
            {
                if (!object.ReferenceEquals(this.Loads, value))
                {
                    var oldValue = this.Loads;
                    var newValue = value;
                    if (this.Loads != null) this.Loads.PropertyChanged -= OnLoadsChanged;
                    this.loads = newValue;
                    if (this.Loads != null) this.Loads.PropertyChanged += OnLoadsChanged;
                    firePropertyChanged("Loads", oldValue, newValue);
                }
            }
        }

        public IMaterial Material
        {
            get
            {
                return material;
            }
            set
            {
                if (!object.ReferenceEquals(this.Material, value))
                {
                    var oldValue = this.Material;
                    var newValue = value;
                    if (this.Material != null) this.Material.PropertyChanged -= OnMaterialChanged;
                    this.material = newValue;
                    if (this.Material != null) this.Material.PropertyChanged += OnMaterialChanged;
                    firePropertyChanged("Material", oldValue, newValue);
                }
            }
        }



        public ISpacerBolt SpacerBoltTL
        {
            get
            {
                return spacerboltTL;
            }
            set
            {
                if (!object.ReferenceEquals(this.SpacerBoltTL, value))
                {
                    var oldValue = this.SpacerBoltTL;
                    var newValue = value;

                    // TL and TR both use OnSpacerBoltChanged, so nested changes of either top bolt
                    // arrive under the same prefix, SpacerBolt. The bottom bolts each have their
                    // own handler and prefix.
                    if (this.SpacerBoltTL != null) this.SpacerBoltTL.PropertyChanged -= OnSpacerBoltChanged;
                    this.spacerboltTL = newValue;
                    if (this.SpacerBoltTL != null) this.SpacerBoltTL.PropertyChanged += OnSpacerBoltChanged;

                    firePropertyChanged("SpacerBoltTL", oldValue, newValue);
                }
            }
        }

        public ISpacerBolt SpacerBoltTR
        {
            get
            {
                return spacerboltTR;
            }
            set
            {
                if (!object.ReferenceEquals(SpacerBoltTR, value))
                {
                    var oldValue = SpacerBoltTR;
                    var newValue = value;

                    if (this.SpacerBoltTR != null) this.SpacerBoltTR.PropertyChanged -= OnSpacerBoltChanged;
                    spacerboltTR = newValue;
                    if (this.SpacerBoltTR != null) this.SpacerBoltTR.PropertyChanged += OnSpacerBoltChanged;

                    firePropertyChanged("SpacerBoltTR", oldValue, newValue);
                }
            }
        }

        public ISpacerBolt SpacerBoltBL
        {
            get
            {
                return spacerboltBL;
            }
            set
            {
                if (!object.ReferenceEquals(this.SpacerBoltBL, value))
                {
                    var oldValue = this.SpacerBoltBL;
                    var newValue = value;

                    // The bottom-left bolt has its own handler, so its nested changes arrive as
                    // SpacerBoltBL. followed by the inner property name.
                    if (this.SpacerBoltBL != null) this.SpacerBoltBL.PropertyChanged -= OnSpacerBoltBLChanged;
                    this.spacerboltBL = newValue;
                    if (this.SpacerBoltBL != null) this.SpacerBoltBL.PropertyChanged += OnSpacerBoltBLChanged;

                    firePropertyChanged("SpacerBoltBL", oldValue, newValue);
                }
            }
        }

        public ISpacerBolt SpacerBoltBR
        {
            get
            {
                return spacerboltBR;
            }
            set
            {
                if (!object.ReferenceEquals(SpacerBoltBR, value))
                {
                    var oldValue = SpacerBoltBR;
                    var newValue = value;

                    if (this.SpacerBoltBR != null) this.SpacerBoltBR.PropertyChanged -= OnSpacerBoltBRChanged;
                    spacerboltBR = newValue;
                    if (this.SpacerBoltBR != null) this.SpacerBoltBR.PropertyChanged += OnSpacerBoltBRChanged;

                    firePropertyChanged("SpacerBoltBR", oldValue, newValue);
                }
            }
        }

        public IFPAnchor FPAnchorL
        {
            get
            {
                return anchorL;
            }
            set
            {
                if (!object.ReferenceEquals(FPAnchorL, value))
                {
                    var oldValue = FPAnchorL;
                    var newValue = value;

                    // Nested anchor changes are reported with the prefix FPAnchorL, matching the
                    // property name rather than the AnchorL serialization key.
                    if (this.FPAnchorL != null) this.FPAnchorL.PropertyChanged -= OnAnchorLChanged;
                    anchorL = newValue;
                    if (this.FPAnchorL != null) this.FPAnchorL.PropertyChanged += OnAnchorLChanged;

                    firePropertyChanged("FPAnchorL", oldValue, newValue);
                }
            }
        }

        public IFPAnchor FPAnchorR
        {
            get
            {
                return anchorR;
            }
            set
            {
                if (!object.ReferenceEquals(FPAnchorR, value))
                {
                    var oldValue = FPAnchorR;
                    var newValue = value;

                    if (this.FPAnchorR != null) this.FPAnchorR.PropertyChanged -= OnAnchorRChanged;
                    anchorR = newValue;
                    if (this.FPAnchorR != null) this.FPAnchorR.PropertyChanged += OnAnchorRChanged;

                    firePropertyChanged("FPAnchorR", oldValue, newValue);
                }
            }
        }



        public IResults Results
        {
            get
            {
                return results;
            }
            set
            {
                if (!object.ReferenceEquals(this.Results, value))
                {
                    var oldValue = this.Results;
                    var newValue = value;

                    if (this.Results != null) this.Results.PropertyChanged -= OnResultsChanged;
                    this.results = newValue;
                    if (this.Results != null) this.Results.PropertyChanged += OnResultsChanged;

                    firePropertyChanged("Results", oldValue, newValue);
                }
            }
        }

        #endregion

        #region HFVS
        //HFVS

        public string HFVTL
        {
            get
            {
                return hfvTL;
            }
            set
            {
                // HFV strings use ordinal comparison and accept null; an event fires only on a
                // real change.
                if (!string.Equals(HFVTL, value))
                {
                    string oldValue = HFVTL;
                    string newValue = value;

                    hfvTL = newValue;

                    firePropertyChanged("HFVTL", oldValue, newValue);
                }
            }
        }

        public string HFVTR
        {
            get
            {
                return hfvTR;
            }
            set
            {
                if (!string.Equals(HFVTR, value))
                {
                    string oldValue = HFVTR;
                    string newValue = value;
                    hfvTR = newValue;

                    firePropertyChanged("HFVTR", oldValue, newValue);
                }
            }
        }

        public string HFVBL
        {
            get
            {
                return hfvBL;
            }
            set
            {
                if (!string.Equals(HFVBL, value))
                {
                    string oldValue = HFVBL;
                    string newValue = value;

                    hfvBL = newValue;

                    firePropertyChanged("HFVBL", oldValue, newValue);
                }
            }
        }

        public string HFVBR
        {
            get
            {
                return hfvBR;
            }
            set
            {
                if (!string.Equals(HFVBR, value))
                {
                    string oldValue = HFVBR;
                    string newValue = value;

                    hfvBR = newValue;

                    firePropertyChanged("HFVBR", oldValue, newValue);
                }
            }
        }
        #endregion

        #endregion

        #endregion

        #region Methodes

        #region IClonable Members

        /// <summary>
        /// The result comes from base.Clone. The as cast yields null if that copy does not
        /// implement IPosition, and how deep the copy goes is decided by the base class.
        /// </summary>
        new public IPosition Clone()
        {
            return (base.Clone() as IPosition);
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// The explicit ICloneable version returns the base copy untyped.
        /// </summary>
        object ICloneable.Clone()
        {
            return base.Clone();
        }

        #endregion

        #region XMLHelper

        /// <summary>
        /// Concatenates the children's fragments without a surrounding element, so the caller
        /// supplies the enclosing node. The anchors are written left then right and the spacer
        /// bolts TL, TR, BL, BR; SetXMLValues assigns them by that index order, so both methods
        /// must change together. Every child field must be non-null here, or the call throws
        /// NullReferenceException.
        /// </summary>
        public override string GetXMLValues()
        {
            StringBuilder buidler = new StringBuilder();

            buidler.Append(common.GetXMLValues());
            buidler.Append(geometry.GetXMLValues());
            for (int i = 0; i < openinglist.Count; i++)
            {
                buidler.Append(openinglist[i].GetXMLValues());
            }
            for (int i = 0; i < strentheninglist.Count; i++)
            {
                buidler.Append(strentheninglist[i].GetXMLValues());
            }
            buidler.Append(graphic.GetXMLValues());
            buidler.Append(material.GetXMLValues());
            buidler.Append(loads.GetXMLValues());
            buidler.Append(anchorL.GetXMLValues());
            buidler.Append(anchorR.GetXMLValues());
            buidler.Append(spacerboltTL.GetXMLValues());
            buidler.Append(spacerboltTR.GetXMLValues());
            buidler.Append(spacerboltBL.GetXMLValues());
            buidler.Append(spacerboltBR.GetXMLValues());
            buidler.Append(results.GetXMLValues());

            // The four HFV strings follow the child fragments as named values built by
            // XML.ValueString.
            buidler.Append(XML.ValueString("HFVTL", hfvTL));
            buidler.Append(XML.ValueString("HFVTR", hfvTR));
            buidler.Append(XML.ValueString("HFVBL", hfvBL));
            buidler.Append(XML.ValueString("HFVBR", hfvBR));

            return buidler.ToString();
        }

        /// <summary>
        /// A null node leaves the position unchanged. Scalar children read their own parts from the
        /// same node, while list items are built from every direct child element named Opening or
        /// Strenthening.
        /// </summary>
        public override void SetXMLValues(XmlNode xmlNode)
        {
            if (xmlNode == null) return;

            common.SetXMLValues(xmlNode);
            geometry.SetXMLValues(xmlNode);

            var Positions = xmlNode.SelectNodes("Opening");

            if (Positions != null && Positions.Count > 0)
            {
                for (int i = 0; i < Positions.Count; i++)
                {
                    var pos = Positions[i];
                    // Each node creates a fresh item that is appended to the list. The list is not
                    // cleared first, so loading into a position that already holds openings adds
                    // to them. Add goes straight to the field, so the OpeningList setter event is
                    // not raised.
                    IOpening opening = new Opening();
                    opening.SetXMLValues(pos);
                    openinglist.Add(opening);
                }
            }

            var Strenthenings = xmlNode.SelectNodes("Strenthening");

            if (Strenthenings != null && Strenthenings.Count > 0)
            {
                for (int i = 0; i < Strenthenings.Count; i++)
                {
                    var pos = Strenthenings[i];
                    // Strengthenings are appended in the same way, without clearing the list
                    // first.
                    IStrenthening strenthening = new Strenthening();
                    strenthening.SetXMLValues(pos);
                    strentheninglist.Add(strenthening);
                }
            }

            graphic.SetXMLValues(xmlNode);
            material.SetXMLValues(xmlNode);
            loads.SetXMLValues(xmlNode);

            // Anchors are read only when at least two FPAnchor nodes exist: index 0 goes to the
            // left anchor and index 1 to the right. With zero or one node, both anchors keep their
            // current values.
            Positions = xmlNode.SelectNodes("FPAnchor");
            if (Positions != null && Positions.Count > 1)
            {
                var child = Positions[0];
                if (child != null)
                {
                    anchorL.SetXMLValues(child);
                }
                child = Positions[1];
                if (child != null)
                {
                    anchorR.SetXMLValues(child);
                }
            }
            // Spacer bolts are read only when at least four SpacerBolt nodes exist, mapped 0 to 3
            // onto TL, TR, BL and BR. With three or fewer nodes, none of them is read.
            var Ndes = xmlNode.SelectNodes("SpacerBolt");
            if (Ndes != null && Ndes.Count > 3)
            {
                var child = Ndes[0];
                if (child != null)
                {
                    spacerboltTL.SetXMLValues(child);
                }
                child = Ndes[1];
                if (child != null)
                {
                    spacerboltTR.SetXMLValues(child);
                }
                child = Ndes[2];
                if (child != null)
                {
                    spacerboltBL.SetXMLValues(child);
                }
                child = Ndes[3];
                if (child != null)
                {
                    spacerboltBR.SetXMLValues(child);
                }
            }
            results.SetXMLValues(xmlNode);

            // HFV strings are read from the value attribute of their same-named child elements and
            // written directly to the fields, so no change event is raised for them during
            // loading.
            hfvTL = XML.GetAttributes<string>(xmlNode.SelectSingleNode("HFVTL"), "value", "");
            hfvTR = XML.GetAttributes<string>(xmlNode.SelectSingleNode("HFVTR"), "value", "");
            hfvBL = XML.GetAttributes<string>(xmlNode.SelectSingleNode("HFVBL"), "value", "");
            hfvBR = XML.GetAttributes<string>(xmlNode.SelectSingleNode("HFVBR"), "value", "");
        }

        #endregion

        #region Event handling

        /// <summary>
        /// Raises the generic event args that carry the old and new value; the forwarding overload
        /// below recognises these by their generic type.
        /// </summary>
        protected virtual void firePropertyChanged<T>(string propertyName, T oldValue, T newValue)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs<T>(propertyName, oldValue, newValue));
        }
        protected virtual void firePropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            PropertyChanged?.Invoke(sender, args);
        }

        /// <summary>
        /// Re-raises a child's event under the dotted name, with this position as sender; for
        /// example, Geometry raising sb_l reaches subscribers as Geometry.sb_l. Plain args are
        /// replaced by a new PropertyChangedEventArgs that holds only the name. Generic args are
        /// copied through a public Clone(string) method found by reflection and called with the new
        /// name. That method must exist, because the lookup result is invoked without a check.
        /// </summary>
        protected virtual void firePropertyChanged(string propertyName, PropertyChangedEventArgs args)
        {

            if (PropertyChanged != null)
            {
                if (!args.GetType().IsGenericType)
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                else
                {
                    var method = args.GetType().GetMethod("Clone", new Type[] { typeof(string) });
                    PropertyChangedEventArgs mold = (PropertyChangedEventArgs)method.Invoke(args, new object[] { propertyName });
                    PropertyChanged?.Invoke(this, mold);
                }
            }
        }
        #endregion

        #region ISerializable Members

        /// <summary>
        /// SetType records the runtime type, so a subclass is recreated as that subclass. The keys
        /// must stay identical to those read in the protected constructor. Event subscribers are
        /// not written.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.SetType(GetType());

            info.AddValue("Name", Name);
            info.AddValue("Common", Common);
            info.AddValue("Geometry", Geometry);
            info.AddValue("OpeningList", OpeningList);
            info.AddValue("StrentheningList", StrentheningList);
            info.AddValue("Graphic", Graphic);
            info.AddValue("Material", Material);
            info.AddValue("Loads", Loads);
            info.AddValue("AnchorL", FPAnchorL);
            info.AddValue("AnchorR", FPAnchorR);
            info.AddValue("SpacerBoltTL", SpacerBoltTL);
            info.AddValue("SpacerBoltTR", SpacerBoltTR);
            info.AddValue("SpacerBoltBL", SpacerBoltBL);
            info.AddValue("SpacerBoltBR", SpacerBoltBR);
            info.AddValue("Results", Results);
            info.AddValue("HFVTL", HFVTL);
            info.AddValue("HFVTR", HFVTR);
            info.AddValue("HFVBL", HFVBL);
            info.AddValue("HFVBR", HFVBR);

        }

        #endregion
        #region Subordnates

        /// <summary>
        /// Compares members and stops at the first mismatch, in the listed order. Graphic and
        /// Results are not compared, so two positions that differ only there count as equal. A null
        /// argument gives false.
        /// </summary>
        public bool Equals(IPosition position)
        {
            if (position == null) return false;
            return Name.Equals(position.Name) &&
                this.Common.Equals(position.Common) &&
                this.Geometry.Equals(position.Geometry) &&
                this.Loads.Equals(position.Loads) &&
                this.Material.Equals(position.Material) &&
                this.CompareOpeningList(position.OpeningList) &&
                this.CompareStrentheningList(position.StrentheningList) &&
                this.FPAnchorL.Equals(position.FPAnchorL) &&
                this.FPAnchorR.Equals(position.FPAnchorR) &&
                this.SpacerBoltTL.Equals(position.SpacerBoltTL) &&
                this.SpacerBoltTR.Equals(position.SpacerBoltTR) &&
                this.SpacerBoltBL.Equals(position.SpacerBoltBL) &&
                this.SpacerBoltBR.Equals(position.SpacerBoltBR) &&
                this.HFVTL.Equals(position.HFVTL) &&
                this.HFVTR.Equals(position.HFVTR) &&
                this.HFVBL.Equals(position.HFVBL) &&
                this.HFVBR.Equals(position.HFVBR)
                ;

        }
        /// <summary>
        /// Lists are equal only when they have the same count and Equals holds at every index, so
        /// the same openings in a different order compare unequal. A null argument gives false, and
        /// two empty lists give true.
        /// </summary>
        public bool CompareOpeningList(INotifyPropertyChangedList<IOpening> opList)
        {
            if (opList == null || OpeningList.Count != opList.Count) return false;

            for (int i = 0; i < OpeningList.Count; i++)
            {
                if (!OpeningList[i].Equals(opList[i])) return false;
            }
            return true;
        }
        /// <summary>
        /// Uses the same rule as for openings: null gives false, then the counts must match, then
        /// the elements are compared index by index in order.
        /// </summary>
        public bool CompareStrentheningList(INotifyPropertyChangedList<IStrenthening> stList)
        {
            if (stList == null || StrentheningList.Count != stList.Count) return false;

            for (int i = 0; i < StrentheningList.Count; i++)
            {
                if (!StrentheningList[i].Equals(stList[i])) return false;
            }
            return true;
        }
        #region EventHandling

        [DebuggerStepThrough()]
        private void OnOptionsChanged(object sender, PropertyChangedEventArgs e)
        {
            firePropertyChanged("Options." + e.PropertyName, e);
        }
        /// <summary>
        /// Each handler below puts its child's name and a dot before the nested property name; for
        /// example, a change of X inside Results is reported as Results.X.
        /// </summary>
        [DebuggerStepThrough()]
        private void OnResultsChanged(object sender, PropertyChangedEventArgs e)
        {
            firePropertyChanged("Results." + e.PropertyName, e);
        }
        [DebuggerStepThrough()]
        private void OnSpacerBoltChanged(object sender, PropertyChangedEventArgs e)
        {
            firePropertyChanged("SpacerBolt." + e.PropertyName, e);
        }
        [DebuggerStepThrough()]
        private void OnSpacerBoltBLChanged(object sender, PropertyChangedEventArgs e)
        {
            firePropertyChanged("SpacerBoltBL." + e.PropertyName, e);
        }
        [DebuggerStepThrough()]
        private void OnSpacerBoltBRChanged(object sender, PropertyChangedEventArgs e)
        {
            firePropertyChanged("SpacerBoltBR." + e.PropertyName, e);
        }
        [DebuggerStepThrough()]
        private void OnAnchorLChanged(object sender, PropertyChangedEventArgs e)
        {
            firePropertyChanged("FPAnchorL." + e.PropertyName, e);
        }
        [DebuggerStepThrough()]
        private void OnAnchorRChanged(object sender, PropertyChangedEventArgs e)
        {
            firePropertyChanged("FPAnchorR." + e.PropertyName, e);
        }
        [DebuggerStepThrough()]
        private void OnLoadsChanged(object sender, PropertyChangedEventArgs e)
        {
            firePropertyChanged("Loads." + e.PropertyName, e);
        }
        [DebuggerStepThrough()]
        private void OnMaterialChanged(object sender, PropertyChangedEventArgs e)
        {
            firePropertyChanged("Material." + e.PropertyName, e);
        }

        [DebuggerStepThrough()]
        private void OnFireProtectionChanged(object sender, PropertyChangedEventArgs e)
        {
            firePropertyChanged("FireProtection." + e.PropertyName, e);
        }

        [DebuggerStepThrough()]
        private void OnReinforcementChanged(object sender, PropertyChangedEventArgs e)
        {
            firePropertyChanged("Reinforcement." + e.PropertyName, e);
        }
        [DebuggerStepThrough()]

        private void OnOpeningListChanged(object sender, PropertyChangedEventArgs e)
        {
            // Discards the incoming args and reports the whole list again as Opening_List, with
            // null as the old value and the current list as the new one. From this event alone,
            // subscribers cannot tell which item changed.
            firePropertyChanged("Opening_List", default(INotifyPropertyChangedList<IOpening>), this.openinglist);
        }
        [DebuggerStepThrough()]

        private void OnStrentheningListChanged(object sender, PropertyChangedEventArgs e)
        {
            // Likewise reports the whole strengthening list under Strenthening_List, with a null
            // old value.
            firePropertyChanged("Strenthening_List", default(INotifyPropertyChangedList<IStrenthening>), this.strentheninglist);
        }
        [DebuggerStepThrough()]
        private void OnGeometryChanged(object sender, PropertyChangedEventArgs e)
        {
            firePropertyChanged("Geometry." + e.PropertyName, e);
        }
        [DebuggerStepThrough()]
        private void OnGraphicChanged(object sender, PropertyChangedEventArgs e)
        {
            firePropertyChanged("Graphic." + e.PropertyName, e);
        }
        [DebuggerStepThrough()]
        private void OnCommonChanged(object sender, PropertyChangedEventArgs e)
        {
            firePropertyChanged("Common." + e.PropertyName, e);
        }

        #endregion

        #endregion

        #endregion








        #region Attributes

        #region ValueTypes


        #region Strings


        #endregion


        #endregion

        #region ReferenceTypes

        /// <summary>
        /// Backing fields start null and are filled by either constructor. GetXMLValues and
        /// SetXMLValues use them without null checks.
        /// </summary>
        private ICommon common = null;

        private IGeometry geometry = null;

        private INotifyPropertyChangedList<IOpening> openinglist = null;

        private INotifyPropertyChangedList<IStrenthening> strentheninglist = null;

        private IGraphic graphic = null;

        private IMaterial material = null;

        private ILoads loads = null;

        /// <summary>
        /// The anchor and bolt fields are typed by interface, but both constructors fill them with
        /// the concrete FPAnchor and SpacerBolt classes.
        /// </summary>
        private IFPAnchor anchorL = null;

        private IFPAnchor anchorR = null;

        private ISpacerBolt spacerboltTL = null;
        private ISpacerBolt spacerboltTR = null;
        private ISpacerBolt spacerboltBL = null;
        private ISpacerBolt spacerboltBR = null;

        private IResults results = null;


        #endregion

        #region HFVS
        //HFVS

        private string hfvTL = "";
        /// <summary>
        /// HFV strings start empty rather than null, so Equals on a freshly constructed position
        /// can call Equals on them without a null reference.
        /// </summary>
        private string hfvTR = "";
        private string hfvBL = "";
        private string hfvBR = "";

        #endregion

        #endregion


    }
}
