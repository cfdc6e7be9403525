/*
 * Holds the loads of a position: a load type, horizontal and vertical point-load lists, a wind
 * load, a weight, two dowel fixing lists, and dead and live load factors. Each setter compares the
 * new value with the old one and stores it. It moves the PropertyChanged subscription from the old
 * child to the new one and raises a change carrying the old and new values. The handlers forward
 * changes raised inside a child as changes of this object, so listeners only watch PositionLoads.
 * Changing LoadType empties both point-load lists.
 */
using OBDETIA.Contracts;
using SellaVia;
using SellaVia.Data;
using SellaVia.Measurement;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace OBDETIA.Project
{
    [Serializable()]
    internal partial class PositionLoads : NotifyPropertyChanged, ILoads
    {
        /// <summary>
        /// Starts with empty point-load lists, a new wind load and a VerticalLoad as the weight.
        /// DowelFixing_1 gets three left-based loads and DowelFixing_2 gets three right-based
        /// loads. The setters run before the items are added, so the handlers are already hooked.
        /// </summary>
        public PositionLoads()
        {
            this.HorizontalLoads = new NotifyPropertyChangedList<IPointload>();
            this.VerticalLoads = new NotifyPropertyChangedList<IPointload>();
            this.Windload = new WindLoad();
            this.Weight = new VerticalLoad();
            this.DowelFixing_1 = new NotifyPropertyChangedList<IPointload>();
            this.DowelFixing_2 = new NotifyPropertyChangedList<IPointload>();
            m_dowelfixing_1.Add(new HorizontalLoad(EBasePt.Left));
            m_dowelfixing_1.Add(new HorizontalLoad(EBasePt.Left));
            m_dowelfixing_1.Add(new HorizontalLoad(EBasePt.Left));
            m_dowelfixing_2.Add(new HorizontalLoad(EBasePt.Right));
            m_dowelfixing_2.Add(new HorizontalLoad(EBasePt.Right));
            m_dowelfixing_2.Add(new HorizontalLoad(EBasePt.Right));
        }

        public ELoadType LoadType
        {
            [DebuggerStepThrough]
            get { return m_loadType; }
            set
            {
                // Setting the same type does nothing. A real change empties the horizontal and
                // vertical lists and raises a change for each list that held items, with null as
                // the old value. It then raises the LoadType change with the previous type.
                if (m_loadType != value)
                {
                    ELoadType temp = m_loadType;
                    m_loadType = value;
                    if (m_horizontalloads.Count > 0)
                    {
                        m_horizontalloads.Clear();
                        firePropertyChanged<INotifyPropertyChangedList<IPointload>>(GetPropertyName(() => this.HorizontalLoads), null, this.m_horizontalloads);
                    }
                    if (m_verticalloads.Count > 0)
                    {
                        m_verticalloads.Clear();
                        firePropertyChanged<INotifyPropertyChangedList<IPointload>>(GetPropertyName(() => this.VerticalLoads), null, this.m_verticalloads);
                    }
                    firePropertyChanged<ELoadType>(GetPropertyName(() => this.LoadType), temp, this.m_loadType);
                }
            }
        }
        public INotifyPropertyChangedList<IPointload> HorizontalLoads
        {
            [DebuggerStepThrough]
            get { return m_horizontalloads; }
            set
            {
                // Comparison is by reference, so assigning the same list instance raises nothing.
                // Null is accepted and leaves no handler hooked.
                if (value != this.HorizontalLoads)
                {
                    INotifyPropertyChangedList<IPointload> temp = this.HorizontalLoads;
                    INotifyPropertyChangedList<IPointload> val = value;
                    // The old list is unhooked before the field changes, so it stops forwarding
                    // its events to this object.
                    if (null != this.HorizontalLoads) this.HorizontalLoads.PropertyChanged -= OnHorizontalLoadsChanged;
                    m_horizontalloads = val;
                    if (null != this.HorizontalLoads) this.HorizontalLoads.PropertyChanged += OnHorizontalLoadsChanged;
                    firePropertyChanged<INotifyPropertyChangedList<IPointload>>(GetPropertyName(() => this.HorizontalLoads), temp, val);
                }
            }
        }
        public INotifyPropertyChangedList<IPointload> VerticalLoads
        {
            [DebuggerStepThrough]
            get { return m_verticalloads; }
            set
            {
                // Same swap as HorizontalLoads, with OnVerticalLoadsChanged as the handler.
                if (value != this.VerticalLoads)
                {
                    INotifyPropertyChangedList<IPointload> temp = this.VerticalLoads;
                    INotifyPropertyChangedList<IPointload> val = value;
                    if (null != this.VerticalLoads) this.VerticalLoads.PropertyChanged -= OnVerticalLoadsChanged;
                    m_verticalloads = val;
                    if (null != this.VerticalLoads) this.VerticalLoads.PropertyChanged += OnVerticalLoadsChanged;
                    firePropertyChanged<INotifyPropertyChangedList<IPointload>>(GetPropertyName(() => this.VerticalLoads), temp, val);
                }
            }
        }
        public IWindLoad Windload
        {
            [DebuggerStepThrough]
            get { return m_windload; }
            set
            {
                // Changes inside the new wind load reach listeners through OnWindLoadChanged.
                if (value != this.Windload)
                {
                    IWindLoad temp = this.Windload;
                    IWindLoad val = value;
                    if (null != this.Windload) this.Windload.PropertyChanged -= OnWindLoadChanged;
                    m_windload = val;
                    if (null != this.Windload) this.Windload.PropertyChanged += OnWindLoadChanged;
                    firePropertyChanged<IWindLoad>(GetPropertyName(() => this.Windload), temp, val);
                }
            }
        }
        public IPointload Weight
        {
            [DebuggerStepThrough]
            get { return m_weight; }
            set
            {
                // Both the binary restore and XML loading replace the weight through this setter,
                // so the handler follows the new object.
                if (value != this.Weight)
                {
                    IPointload temp = this.Weight;
                    IPointload val = value;
                    if (null != this.Weight) this.Weight.PropertyChanged -= OnWeightLoadChanged;
                    m_weight = val;
                    if (null != this.Weight) this.Weight.PropertyChanged += OnWeightLoadChanged;
                    firePropertyChanged<IPointload>(GetPropertyName(() => this.Weight), temp, val);
                }
            }
        }
        public INotifyPropertyChangedList<IPointload> DowelFixing_1
        {
            [DebuggerStepThrough]
            get { return m_dowelfixing_1; }
            set
            {
                // Both dowel lists share OnDowelFixingChanged, so a forwarded change does not say
                // which of the two lists raised it.
                if (value != this.DowelFixing_1)
                {
                    INotifyPropertyChangedList<IPointload> temp = this.DowelFixing_1;
                    INotifyPropertyChangedList<IPointload> val = value;
                    if (null != this.DowelFixing_1) this.DowelFixing_1.PropertyChanged -= OnDowelFixingChanged;
                    m_dowelfixing_1 = val;
                    if (null != this.DowelFixing_1) this.DowelFixing_1.PropertyChanged += OnDowelFixingChanged;
                    firePropertyChanged<INotifyPropertyChangedList<IPointload>>(GetPropertyName(() => this.DowelFixing_1), temp, val);
                }
            }
        }
        public INotifyPropertyChangedList<IPointload> DowelFixing_2
        {
            [DebuggerStepThrough]
            get { return m_dowelfixing_2; }
            set
            {
                if (value != this.DowelFixing_2)
                {
                    INotifyPropertyChangedList<IPointload> temp = this.DowelFixing_2;
                    INotifyPropertyChangedList<IPointload> val = value;
                    if (null != this.DowelFixing_2) this.DowelFixing_2.PropertyChanged -= OnDowelFixingChanged;
                    m_dowelfixing_2 = val;
                    if (null != this.DowelFixing_2) this.DowelFixing_2.PropertyChanged += OnDowelFixingChanged;
                    firePropertyChanged<INotifyPropertyChangedList<IPointload>>(GetPropertyName(() => this.DowelFixing_2), temp, val);
                }
            }
        }
        public double DeadLoadFactor
        {
            [DebuggerStepThrough]
            get { return m_deadLoadFactor; }
            set
            {
                // Uses exact double comparison. Assigning 1.35 over 1.35 raises nothing, while
                // assigning NaN always raises because NaN never equals itself.
                if (value != this.DeadLoadFactor)
                {
                    double temp = this.DeadLoadFactor;
                    double val = value;
                    m_deadLoadFactor = val;
                    firePropertyChanged<double>(GetPropertyName(() => this.DeadLoadFactor), temp, val);
                }
            }
        }
        public double LiveLoadFactor
        {
            [DebuggerStepThrough]
            get { return m_liveLoadFactor; }
            set
            {
                // Same comparison rule as DeadLoadFactor.
                if (value != this.LiveLoadFactor)
                {
                    double temp = this.LiveLoadFactor;
                    double val = value;
                    m_liveLoadFactor = val;
                    firePropertyChanged<double>(GetPropertyName(() => this.LiveLoadFactor), temp, val);
                }
            }
        }
        [DebuggerStepThrough]
        private void OnWindLoadChanged(object sender, PropertyChangedEventArgs e)
        {
            // Prefixes the child's property name and keeps the original event arguments: a
            // property P of the wind load is reported as WindLoadP.
            this.firePropertyChanged("WindLoad" + e.PropertyName, e);
        }
        private void OnWeightLoadChanged(object sender, PropertyChangedEventArgs e)
        {
            // Uses the prefix WeightLoad, not the property name Weight.
            this.firePropertyChanged("WeightLoad" + e.PropertyName, e);
        }
        private void OnHorizontalLoadsChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any change inside the horizontal list is reported under the name ListSource with
            // null as the old value. The vertical list instead reports under VerticalLoads.
            this.firePropertyChanged<INotifyPropertyChangedList<IPointload>>("ListSource", null, this.m_horizontalloads);
        }
        [DebuggerStepThrough]
        private void OnVerticalLoadsChanged(object sender, PropertyChangedEventArgs e)
        {
            this.firePropertyChanged<INotifyPropertyChangedList<IPointload>>(GetPropertyName(() => this.VerticalLoads), null, this.m_verticalloads);
        }
        [DebuggerStepThrough]
        private void OnDowelFixingChanged(object sender, PropertyChangedEventArgs e)
        {
            // A property P of either dowel list is reported as DowelFixingP.
            this.firePropertyChanged("DowelFixing" + e.PropertyName, e);
        }
        /// <summary>
        /// Defaults to Wind. SetXMLValues writes this field directly instead of going through the
        /// setter.
        /// </summary>
        private ELoadType m_loadType = ELoadType.Wind;
        private INotifyPropertyChangedList<IPointload> m_horizontalloads = null;
        private INotifyPropertyChangedList<IPointload> m_verticalloads = null;
        private IWindLoad m_windload = null ;
        private IPointload m_weight = null;
        /// <summary>
        /// Default factors, kept until a setter, a binary restore or an XML entry replaces them.
        /// SetXMLValues uses the current values as fallbacks.
        /// </summary>
        private double m_deadLoadFactor = 1.35;
        private double m_liveLoadFactor = 1.50;
        /// <summary>
        /// Both dowel lists are null until a constructor assigns them through the setters.
        /// </summary>
        private INotifyPropertyChangedList<IPointload> m_dowelfixing_1 = null,m_dowelfixing_2 = null;
    }
}
