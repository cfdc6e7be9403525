using System;
using System.Collections.Generic;
using System.Data;
using OBDETIA.Contracts;
using OBDETIA.Services;
using OBDETIA.ViewModel.Resources;
using SellaVia.Common;

namespace OBDETIA.ViewModel
{
    /// <summary>
    /// The state behind the anchor selection: the catalogue lists offered per spacer bolt, the
    /// selected indices and valid fixings, the result text, and the listeners that refresh them
    /// when the position changes or a calculation starts, ends or is cleared.
    /// </summary>
    public partial class AnchorSelectionViewModel : ResultViewModelBase, IView, ICalculationClearedListener, ICalculationServiceListener, IServiceListener, ICalculationCalculatedListener, ICalculationStartedListener
    {
        private IPlusService plusService;

        /// <summary>
        /// Set while calculation results are written back into the selections, so that the setters
        /// do not start a new selection and calculation.
        /// </summary>
        private bool callfromcalculated = false;

        // Anchor types offered at the top on concrete (the bottom lists are built on each read).
        private List<EHorizontalAnchorType> m_availabeDSTypeTL = new List<EHorizontalAnchorType>() {
            EHorizontalAnchorType.DS13, EHorizontalAnchorType.DS18, EHorizontalAnchorType.DS25,
            EHorizontalAnchorType.SPV, EHorizontalAnchorType.WDI, EHorizontalAnchorType.HKZ };
        private List<EHorizontalAnchorType> m_availabeDSTypeTR = new List<EHorizontalAnchorType>() {
            EHorizontalAnchorType.DS13, EHorizontalAnchorType.DS18, EHorizontalAnchorType.DS25,
            EHorizontalAnchorType.SPV, EHorizontalAnchorType.WDI, EHorizontalAnchorType.HKZ };
        private List<EHorizontalAnchorType> m_availabeDSTypeBL = new List<EHorizontalAnchorType>();
        private List<EHorizontalAnchorType> m_availabeDSTypeBR = new List<EHorizontalAnchorType>();

        // Anchor types offered for the left and right anchor (those FPAnchor.ObdetiaStr names), and the bottom
        // bolts' supports (those the bottom lists test, and a new position's Halterfrei).
        private List<EAnchorType> m_availabeAnchorType = new List<EAnchorType>() {
            EAnchorType.OBDETIA_3, EAnchorType.OBDETIA_5, EAnchorType.OBDETIA_5Z, EAnchorType.OBDETIA_5A, EAnchorType.OBDETIA_5AZ,
            EAnchorType.OBDETIA_5S, EAnchorType.OBDETIA_S, EAnchorType.OBDETIA_ST, EAnchorType.OBDETIA_3_SL30, EAnchorType.OBDETIA_5_SL30,
            EAnchorType.OBDETIA_5Z_SL30, EAnchorType.OBDETIA_5A_SL30, EAnchorType.OBDETIA_5AZ_SL30, EAnchorType.OBDETIA_5S_SL30 };
        private List<ESuportArt> m_availabeKat = new List<ESuportArt>() { ESuportArt.Halterfrei, ESuportArt.Beton, ESuportArt.WDVollstein };

        // Spacer-bolt threads per type, from the enabled rows of TAB_DS (DS13, DS18, DS25 columns);
        // the SL30 spacer bolt is a DS13.
        private List<string> m_availabeDSThread = new List<string>();
        private List<string> m_availabeDSThread18 = new List<string>();
        private List<string> m_availabeDSThread25 = new List<string>();
        private List<string> m_availabeDSThreadSL30 = new List<string>();

        // Claw plates "WDK-KP-<load group>-<length>-<thread>-<material>" and injection anchors.
        private List<string> m_availabeWDK = new List<string>() { "WDK-KP-3.5-100-M12-A4", "WDK-KP-5.0-100-M12-A4", "WDK-KP-7.0-120-M16-A4" };
        private List<string> m_availabeWDI = new List<string>() { "WDI-M12-A4", "WDI-M16-A4" };
        private List<string> m_availabeHFVB = new List<string>() { "HFV-B-A4", "HFV-B-WB" };
        private List<string> m_availabeHFVKombi = new List<string>();
        private List<string> m_availabeHFVKombiBR = new List<string>();
        private List<string> m_availabeHKZ = new List<string>();
        private List<string> m_availabeSPV = new List<string>();

        private List<string> m_availabeLDTL = new List<string>();
        private List<string> m_availabeLDTR = new List<string>();
        private List<string> m_availabeLDBL = new List<string>();
        private List<string> m_availabeLDBR = new List<string>();

        private List<string> m_bottomleftMList = new List<string>();
        private List<string> m_bottomrightMList = new List<string>();

        private List<string> m_validFix1TL = new List<string>();
        private List<string> m_validFix1TR = new List<string>();
        private List<string> m_validFix1BL = new List<string>();
        private List<string> m_validFix1BR = new List<string>();
        private List<string> m_validFix2TL = new List<string>();
        private List<string> m_validFix2TR = new List<string>();
        private List<string> m_validFix2BL = new List<string>();
        private List<string> m_validFix2BR = new List<string>();

        private int m_topDSLeft_Index = -1;
        private int m_topDSRight_Index = -1;
        private int m_topmleftindex = -1;
        private int m_topmrightindex = -1;
        private int m_topldleftindex = -1;
        private int m_topldrightindex = -1;
        private int m_bottomldleftindex = -1;
        private int m_bottomldrightindex = -1;
        private int m_topleftfix1index = -1;
        private int m_topleftfix2index = -1;
        private int m_toprightfix1index = -1;
        private int m_toprightfix2index = -1;
        private int m_bottomleftfix1index = -1;
        private int m_bottomleftfix2index = -1;
        private int m_bottomrightfix1index = -1;
        private int m_bottomrightfix2index = -1;

        private bool m_doppelLeft = false;

        public AnchorSelectionViewModel()
        {
            plusService = ApplicationServices.getService<IPlusService>();
            if (DataBaseService != null)
            {
                DataTable threads = DataBaseService.readDataTable("select Thread, DS13, DS18, DS25 from TAB_DS where Enabled order by Thread", "TAB_DS");
                foreach (DataRow row in threads.Rows)
                {
                    string thread = Convert.ToString(row["Thread"]);
                    if (Convert.ToBoolean(row["DS13"])) m_availabeDSThread.Add(thread);
                    if (Convert.ToBoolean(row["DS18"])) m_availabeDSThread18.Add(thread);
                    if (Convert.ToBoolean(row["DS25"])) m_availabeDSThread25.Add(thread);
                }
                m_availabeDSThreadSL30.AddRange(m_availabeDSThread);
            }
        }

        /// <summary>
        /// The result text shown in the pane: the FlowDocument XAML of the position's report.
        /// </summary>
        public string Text { get; set; } = "";

        /// <summary>
        /// The top anchor types offered, in the order TopDSLeft_Index and TopDSRight_Index count.
        /// </summary>
        public List<EHorizontalAnchorType> DSTopLeft_List
        {
            get { return m_availabeDSTypeTL; }
        }

        public List<EHorizontalAnchorType> DSTopRight_List
        {
            get { return m_availabeDSTypeTR; }
        }

        /// <summary>
        /// The anchor types offered; the indices read and write the type of the position's left and right anchor.
        /// </summary>
        public List<EAnchorType> AnchorType_List
        {
            get { return m_availabeAnchorType; }
        }

        public int AnchorTypeLeft_Index
        {
            get { return m_availabeAnchorType.IndexOf(Position.FPAnchorL.OBDETIA_type); }
            set
            {
                if (isValidIndex(value, m_availabeAnchorType))
                {
                    Position.FPAnchorL.OBDETIA_type = m_availabeAnchorType[value];
                    firePropertyChangedEvent("AnchorTypeLeft_Index");
                }
            }
        }

        public int AnchorTypeRight_Index
        {
            get { return m_availabeAnchorType.IndexOf(Position.FPAnchorR.OBDETIA_type); }
            set
            {
                if (isValidIndex(value, m_availabeAnchorType))
                {
                    Position.FPAnchorR.OBDETIA_type = m_availabeAnchorType[value];
                    firePropertyChangedEvent("AnchorTypeRight_Index");
                }
            }
        }

        /// <summary>
        /// The bottom bolts' supports offered; the indices read and write the bolt's Kat, and the bottom type
        /// list and the HFV-B list, which switch on it, follow.
        /// </summary>
        public List<ESuportArt> Kat_List
        {
            get { return m_availabeKat; }
        }

        public int BottomLeftKat_Index
        {
            get { return m_availabeKat.IndexOf(Position.SpacerBoltBL.Kat); }
            set
            {
                if (isValidIndex(value, m_availabeKat))
                {
                    Position.SpacerBoltBL.Kat = m_availabeKat[value];
                    firePropertyChangedEvent("BottomLeftKat_Index");
                    firePropertyChangedEvent("DSBottomLeft_List");
                    firePropertyChangedEvent("HFVBListLeftVis");
                }
            }
        }

        public int BottomRightKat_Index
        {
            get { return m_availabeKat.IndexOf(Position.SpacerBoltBR.Kat); }
            set
            {
                if (isValidIndex(value, m_availabeKat))
                {
                    Position.SpacerBoltBR.Kat = m_availabeKat[value];
                    firePropertyChangedEvent("BottomRightKat_Index");
                    firePropertyChangedEvent("DSBottomRight_List");
                    firePropertyChangedEvent("HFVBListRightVis");
                }
            }
        }

        public override string HeaderText
        {
            get { return GeneralResource.AnchorselectHeader; }
        }

        private bool PlusServiceEnabled
        {
            get { return plusService != null && plusService.Enabled; }
        }

        /// <summary>
        /// Concrete factor of the HFV resistance, by the position's concrete grade (as the
        /// calculation's HFV selection reduces it).
        /// </summary>
        private double facConcrete
        {
            get
            {
                switch (Position.Material.Concrete)
                {
                    case "C35/45": return 1.1;
                    case "C40/50": return 1.16;
                    case "C45/55": return 1.22;
                    case "C50/60": return 1.27;
                    default: return 1.0;
                }
            }
        }

        /// <summary>
        /// The report of the calculated position; empty while it has no results.
        /// </summary>
        private string getText()
        {
            IPosition position = Position;
            if (position == null || position.Results == null || position.Results.OBDETIALoadCombiList.Count == 0)
                return string.Empty;
            ReportGenerator generator = new ReportGenerator();
            generator.Pos2Report = position;
            return generator.DetailReport(CalculationService);
        }

        protected internal override void OnLoaded()
        {
            base.OnLoaded();
            if (CalculationService != null)
                CalculationService.attach(this);
        }

        protected internal override void OnUnLoaded()
        {
            base.OnUnLoaded();
            if (CalculationService != null)
                CalculationService.detach(this);
        }

        public void ModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Another position: every selection and list is read again.
            if (e.PropertyName == "IModel")
            {
                readSelection();
                firePropertyChangedEvent(string.Empty);
            }
            // The ribbon's page numbering, which it passes on to every view of the controller.
            else if (e is PropertyChangedEventArgs<int> && e.PropertyName == "PageStartNr")
                PageStartNr = ((PropertyChangedEventArgs<int>)e).NewValue;
            else if (e is PropertyChangedEventArgs<string> && e.PropertyName == "PageNrPrefix")
                PageNrPrefix = ((PropertyChangedEventArgs<string>)e).NewValue;
            else if (e is PropertyChangedEventArgs<string> && e.PropertyName == "PageNrSuffix")
                PageNrSuffix = ((PropertyChangedEventArgs<string>)e).NewValue;
        }

        public void OnStarted(object sender, EventArgs e)
        {
            Text = string.Empty;
            firePropertyChangedEvent("Text");
        }

        public void OnCleared(object sender, EventArgs e)
        {
            Text = string.Empty;
            firePropertyChangedEvent("Text");
        }

        /// <summary>
        /// The calculation chose types and threads: the selections follow the model without
        /// starting another calculation, and the result text is rebuilt.
        /// </summary>
        public void OnCalculated(object sender, IResults result)
        {
            callfromcalculated = true;
            try
            {
                readSelection();
                Text = getText();
                firePropertyChangedEvent(string.Empty);
            }
            finally
            {
                callfromcalculated = false;
            }
        }

        /// <summary>
        /// The top type and thread indices from the position's spacer bolts (the others are read
        /// from the model by their getters).
        /// </summary>
        private void readSelection()
        {
            if (Position == null)
                return;
            m_topDSLeft_Index = m_availabeDSTypeTL.IndexOf(Position.SpacerBoltTL.Type);
            m_topDSRight_Index = m_availabeDSTypeTR.IndexOf(Position.SpacerBoltTR.Type);
            m_topmleftindex = TopLeftM_List.IndexOf(isThreadType(Position.SpacerBoltTL) ? Position.SpacerBoltTL.Thread : Position.SpacerBoltTL.Name);
            m_topmrightindex = TopRightM_List.IndexOf(isThreadType(Position.SpacerBoltTR) ? Position.SpacerBoltTR.Thread : Position.SpacerBoltTR.Name);
        }

        private static bool isThreadType(ISpacerBolt bolt)
        {
            return bolt.Type <= EHorizontalAnchorType.DS25 || bolt.Type == EHorizontalAnchorType.DS13_SL30;
        }
    }
}
