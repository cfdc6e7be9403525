using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using OBDETIA.Contracts;
using OBDETIA.ViewModel.Resources;
using SellaVia.Measurement;

namespace OBDETIA.ViewModel
{
    /// <summary>
    /// The loads pane: the dead weight, wind pressure and suction (Position.Loads.Windload) and the dowel loads of
    /// slot 1 and 2 (Position.Loads.DowelFixing_1/_2: item 0 dead load, 1 wind pressure, 2 wind
    /// suction; Dist is the distance x of all three), as text in the main units.
    /// </summary>
    public class LoadInputViewModel : InputViewModel
    {
        private bool m_autoWeight;

        /// <summary>
        /// The dead weight (Position.Loads.Weight.Fd) in kN, as the user enters it.
        /// </summary>
        public string Weight
        {
            get { return Position != null ? text(Position.Loads.Weight.Fd, Pointload.kN) : null; }
            set { if (Position != null) parse(Position.Loads.Weight.Fd, Pointload.kN, value, "Weight"); }
        }

        /// <summary>
        /// The dead weight computed from the geometry: the area less openings that Apply writes
        /// (Geometry.area, m²) times the thickness and the specific weight, and again on each change
        /// of the geometry (the area included) or material while chosen; a replaced position starts
        /// with the user's value.
        /// </summary>
        public bool AutoWeight
        {
            get { return m_autoWeight; }
            set
            {
                m_autoWeight = value;
                if (value && Position != null)
                    Position.Loads.Weight.Fd[Pointload.kN] = Position.Geometry.area[Surface.m2] * Position.Geometry.sb_f[Linear.m] * Position.Material.SpecWeight;
                firePropertyChangedEvent("AutoWeight");
            }
        }

        public string Wd
        {
            get { return Position != null ? text(Position.Loads.Windload.Wd, DistributedloadUnit) : null; }
            set { if (Position != null) parse(Position.Loads.Windload.Wd, DistributedloadUnit, value, "Wd"); }
        }

        public string Ws
        {
            get { return Position != null ? text(Position.Loads.Windload.Ws, DistributedloadUnit) : null; }
            set { if (Position != null) parse(Position.Loads.Windload.Ws, DistributedloadUnit, value, "Ws"); }
        }

        public string Fhg_1 { get { return force(Dowels(1), 0); } set { force(Dowels(1), 0, value, "Fhg_1"); } }

        public string Fhwd_1 { get { return force(Dowels(1), 1); } set { force(Dowels(1), 1, value, "Fhwd_1"); } }

        public string Fhws_1 { get { return force(Dowels(1), 2); } set { force(Dowels(1), 2, value, "Fhws_1"); } }

        public string Dist_1 { get { return dist(Dowels(1)); } set { dist(Dowels(1), value, "Dist_1"); } }

        public string Fhg_2 { get { return force(Dowels(2), 0); } set { force(Dowels(2), 0, value, "Fhg_2"); } }

        public string Fhwd_2 { get { return force(Dowels(2), 1); } set { force(Dowels(2), 1, value, "Fhwd_2"); } }

        public string Fhws_2 { get { return force(Dowels(2), 2); } set { force(Dowels(2), 2, value, "Fhws_2"); } }

        public string Dist_2 { get { return dist(Dowels(2)); } set { dist(Dowels(2), value, "Dist_2"); } }

        public string extraLoadInfo_Text
        {
            get { return GeneralResource.ExtraloadInfoText; }
        }

        public string extraLoadInfo_Title
        {
            get { return GeneralResource.DowelExtraloads; }
        }

        public override void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IModel")
                m_autoWeight = false;
            base.ModelPropertyChanged(sender, e);
            if (e.PropertyName.StartsWith("Loads.") || e.PropertyName == "IModel")
                firePropertyChangedEvent(string.Empty);
            else if (m_autoWeight && (e.PropertyName.StartsWith("Geometry.") || e.PropertyName.StartsWith("Material.")))
                AutoWeight = true;
        }

        private INotifyPropertyChangedList<IPointload> Dowels(int slot)
        {
            if (Position == null) return null;
            return slot == 1 ? Position.Loads.DowelFixing_1 : Position.Loads.DowelFixing_2;
        }

        private string force(INotifyPropertyChangedList<IPointload> dowels, int index)
        {
            return dowels != null ? text(dowels[index].Fd, PointloadUnit) : null;
        }

        private void force(INotifyPropertyChangedList<IPointload> dowels, int index, string value, string name)
        {
            if (dowels != null) parse(dowels[index].Fd, PointloadUnit, value, name);
        }

        private string dist(INotifyPropertyChangedList<IPointload> dowels)
        {
            return dowels != null ? text(dowels[0].x, LinearUnit) : null;
        }

        private void dist(INotifyPropertyChangedList<IPointload> dowels, string value, string name)
        {
            if (dowels != null)
                foreach (IPointload load in dowels)
                    parse(load.x, LinearUnit, value, name);
        }
    }

    /// <summary>
    /// The dowel-loads wizard: which side's HFV dowel is used, and the dead, wind-pressure and
    /// wind-suction loads and the distance of the left (1) and right (2) dowel. It starts with the
    /// position's dowel loads of slot 1 and 2; choosing one of the project's positions (PosLeft)
    /// takes its bottom-left HFV bolt's forces and x (SpacerBoltBL.LoadDg/LoadDwd/LoadDws/x) as the
    /// left values and its bottom-right bolt's as the right values, in the loads pane's units.
    /// </summary>
    public class DowelLoadsViewModel : ViewModelBase
    {
        private bool m_useLeftHFV;
        private bool m_useRightHFV;
        private string m_fhg1, m_fhwd1, m_fhws1, m_dist1, m_fhg2, m_fhwd2, m_fhws2, m_dist2;
        private readonly List<IPosition> m_posLeft = ProjectPositions();
        private IPosition m_selectedPos;

        public DowelLoadsViewModel()
        {
            LoadInputViewModel loads = new LoadInputViewModel();
            m_fhg1 = loads.Fhg_1; m_fhwd1 = loads.Fhwd_1; m_fhws1 = loads.Fhws_1; m_dist1 = loads.Dist_1;
            m_fhg2 = loads.Fhg_2; m_fhwd2 = loads.Fhwd_2; m_fhws2 = loads.Fhws_2; m_dist2 = loads.Dist_2;
        }

        public List<IPosition> PosLeft { get { return m_posLeft; } }

        public IPosition SelectedPos
        {
            get { return m_selectedPos; }
            set
            {
                m_selectedPos = value;
                if (value != null)
                {
                    LoadInputViewModel loads = new LoadInputViewModel();
                    Fhg1 = InputViewModel.text(value.SpacerBoltBL.LoadDg, loads.PointloadUnit); Fhwd1 = InputViewModel.text(value.SpacerBoltBL.LoadDwd, loads.PointloadUnit);
                    Fhws1 = InputViewModel.text(value.SpacerBoltBL.LoadDws, loads.PointloadUnit); Dist1 = InputViewModel.text(value.SpacerBoltBL.x, loads.LinearUnit);
                    Fhg2 = InputViewModel.text(value.SpacerBoltBR.LoadDg, loads.PointloadUnit); Fhwd2 = InputViewModel.text(value.SpacerBoltBR.LoadDwd, loads.PointloadUnit);
                    Fhws2 = InputViewModel.text(value.SpacerBoltBR.LoadDws, loads.PointloadUnit); Dist2 = InputViewModel.text(value.SpacerBoltBR.x, loads.LinearUnit);
                }
                firePropertyChangedEvent("SelectedPos");
            }
        }

        public bool UseLeftHFV { get { return m_useLeftHFV; } set { m_useLeftHFV = value; firePropertyChangedEvent("UseLeftHFV"); } }

        public bool UseRightHFV { get { return m_useRightHFV; } set { m_useRightHFV = value; firePropertyChangedEvent("UseRightHFV"); } }

        public string Fhg1 { get { return m_fhg1; } set { m_fhg1 = value; firePropertyChangedEvent("Fhg1"); } }

        public string Fhwd1 { get { return m_fhwd1; } set { m_fhwd1 = value; firePropertyChangedEvent("Fhwd1"); } }

        public string Fhws1 { get { return m_fhws1; } set { m_fhws1 = value; firePropertyChangedEvent("Fhws1"); } }

        public string Dist1 { get { return m_dist1; } set { m_dist1 = value; firePropertyChangedEvent("Dist1"); } }

        public string Fhg2 { get { return m_fhg2; } set { m_fhg2 = value; firePropertyChangedEvent("Fhg2"); } }

        public string Fhwd2 { get { return m_fhwd2; } set { m_fhwd2 = value; firePropertyChangedEvent("Fhwd2"); } }

        public string Fhws2 { get { return m_fhws2; } set { m_fhws2 = value; firePropertyChangedEvent("Fhws2"); } }

        public string Dist2 { get { return m_dist2; } set { m_dist2 = value; firePropertyChangedEvent("Dist2"); } }
    }
}
