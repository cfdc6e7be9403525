/*
 * Builds the bill-of-materials selection tree and the material list for the current structure
 * project. The constructor calls GetPosToUse, which walks the positions in the data element tree.
 * It flags positions with validation errors or incomplete anchor or spacer bolt data, wraps each
 * position as a BomPos and puts them all under a single root node in Projects. The user's
 * inclusion choices are stored on those BomPos items. GetBillOfMaterialData repeats the walk,
 * matches each position to its BomPos by display name and collects BomData for the included ones,
 * so GetPosToUse must have filled PostionsToUse first.
 */
using OBDETIA.Contracts;
using OBDETIA.ViewModel.Resources;
using SellaVia.Data;
using SellaVia.Globalization;
using SellaVia.Measurement;
using System;
using System.Collections.Generic;
using System.Printing;
using Telerik.Windows.Controls;

using OBDETIA.Services;

namespace OBDETIA.ViewModel
{
    /// <summary>
    /// View model behind the bill-of-materials dialog: localized labels, the checkable position
    /// tree, a hint listing faulty positions, and the material data for the positions left checked.
    /// </summary>
    public class BomViewModel : ViewModelBase
    {
        #region variables

        /// <summary>
        /// Assigned at the end of the constructor and read by ProjectInfo.
        /// </summary>
        private SellaVia.IStructureProject project;
        /// <summary>
        /// Positions judged faulty during the most recent walk; both walks clear it before
        /// starting, and GetBillOfMaterialData can add the same position once per error message.
        /// </summary>
        private List<IPosition> errResList = new List<IPosition>();
        /// <summary>
        /// Set by GetPosToUse to empty or to the resource hint followed by a newline and the faulty
        /// position names.
        /// </summary>
        private string m_sHint = string.Empty;
        /// <summary>
        /// One BomPos per position found by GetPosToUse, in walk order; the same objects also
        /// become children of the root node, and GetBillOfMaterialData looks them up here to read
        /// the user's choice.
        /// </summary>
        private List<BomPos> m_PosToUse = new List<BomPos>();

        #endregion variables

        #region properties

        /// <summary>
        /// Holds a single root node whose PostionsToUse are the entries of this model's
        /// PostionsToUse.
        /// </summary>
        public List<BomPos> Projects { get; set; }

        #endregion properties

        #region constructor
        /// <summary>
        /// Creates the root node with zero count, fills the position list and hangs each entry
        /// under the root, then fetches the project used by ProjectInfo.
        /// </summary>
        public BomViewModel()
        {
            Projects = new List<BomPos>();
            // created with the root Project
            BomPos bomPosition = new BomPos("rootproject", true, true, 0);
            // Must run before the loop below, which reads the list it fills.
            GetPosToUse();
            foreach (BomPos p in PostionsToUse)
            {
                // Links both ways: the child knows its root and the root lists the child.
                p.ParentItem = bomPosition;
                bomPosition.PostionsToUse.Add(p);

            }
            Projects.Add(bomPosition);

            IDataElementService elementService = ApplicationServices.getService<IDataElementService>();
            this.project = elementService.Root.Project;
        }

        #endregion constructor

        #region Interface Properties

        public string ProjectInfo
        {
            get
            {
                // Produces "<Construct text>: <first BP entry> - <PrNr>"; throws if project is
                // null or BP is empty.
                return string.Format("{0}: {1} - {2}", GeneralResource.Construct, this.project.BP[0], this.project.PrNr);
            }
        }

        public string BOMTitle
        {
            get
            {
                return GeneralResource.PartlistHeader;
            }
        }

        public string PosSelection_Label
        {
            get
            {
                return GeneralResource.PosSelection;
            }
        }

        public string ProPos
        {
            get
            {
                return GeneralResource.ProPos;
            }
        }

        public string ProPanel
        {
            get
            {
                return GeneralResource.ProPanel;
            }
        }

        public string BOMHint
        {
            get { return m_sHint; }
            set { m_sHint = value; }
        }

        public string ProjectLabel
        {
            get
            {
                return GeneralResource.Project;
            }
        }

        public string ExportLabel
        {
            get
            {
                return GeneralResource.Label_Export;
            }
        }

        public string PrintLabel
        {
            get
            {
                return GeneralResource.Label_Print;
            }
        }

        public string CancelLabel
        {
            get
            {
                return GeneralResource.Label_Cancel;
            }
        }

        public string WaitingStr
        {
            get
            {
                return GeneralResource.calculating;
            }
        }

        public List<BomPos> PostionsToUse
        {
            get { return m_PosToUse; }
            set { m_PosToUse = value; }
        }

        /// <summary>
        /// Asked anew on every read; false when no IPlusService is registered.
        /// </summary>
        public bool IsPlusVersionEnabled
        {
            get
            {
                IPlusService service = ApplicationServices.getService<IPlusService>();
                if (service != null)
                    return service.Enabled;
                return false;
            }

        }

        #endregion Interface Properties

        #region Interface Methods

        /// <summary>
        /// Appends one BomPos to PostionsToUse for every position in the structure and rebuilds
        /// BOMHint from the faulty ones; exceptions are shown in a message box instead of
        /// propagating.
        /// </summary>
        public void GetPosToUse()
        {
            try
            {
                errResList.Clear();
                IDataElementService elementService = ApplicationServices.getService<IDataElementService>();
                // Works on a clone because child elements are inserted into this list during the
                // walk.
                StructureCollection Positions = elementService.Root.RootComponent.List.Clone();

                for (int i = 0; i < Positions.Count; i++)
                {
                    StructureElement se = Positions[i];
                    if (se is IPosition)
                    {
                        IPosition pos = se as IPosition;
                        if (pos != null)
                        {
                            int iErr = 0;

                            // The first error message is enough to flag the position, so the scan
                            // stops there and the position is listed only once.
                            for (int j = 0; j < pos.Results.MessageList.Count; j++)
                            {
                                if (pos.Results.MessageList[j].Type == EValidationMessageType.Error)
                                {
                                    iErr++;
                                    errResList.Add(pos);
                                    break;
                                }
                            }

                            if (iErr == 0)
                            {
                                // Both anchor alphas must be nonzero; if either is zero the
                                // position is flagged without looking at the bolts.
                                if (pos.FPAnchorL.Alpha != 0 && pos.FPAnchorR.Alpha != 0)
                                {
                                    // A spacer bolt counts as missing when it has no thread and a
                                    // zero kN load; the else-if chain flags the position once, at
                                    // the first missing bolt in the order TL, TR, BL, BR.
                                    if (pos.SpacerBoltTL.Thread == "" && pos.SpacerBoltTL.LoadGroup[Pointload.kN] == 0)
                                    {
                                        errResList.Add(pos);
                                        iErr++;
                                    }
                                    else if (pos.SpacerBoltTR.Thread == "" && pos.SpacerBoltTR.LoadGroup[Pointload.kN] == 0)
                                    {
                                        errResList.Add(pos);
                                        iErr++;
                                    }
                                    else if (pos.SpacerBoltBL.Thread == "" && pos.SpacerBoltBL.LoadGroup[Pointload.kN] == 0)
                                    {
                                        errResList.Add(pos);
                                        iErr++;
                                    }
                                    else if (pos.SpacerBoltBR.Thread == "" && pos.SpacerBoltBR.LoadGroup[Pointload.kN] == 0)
                                    {
                                        errResList.Add(pos);
                                        iErr++;
                                    }
                                }
                                else
                                {
                                    errResList.Add(pos);
                                    iErr++;
                                }
                            }
                            // A clean position starts checked and checkable; a flagged one starts
                            // unchecked and can be checked only when the plus version is enabled,
                            // because Inclusiv ignores changes while Calculated is false.
                            if (iErr == 0)
                            {
                                m_PosToUse.Add(new BomPos(pos.Name, true, true, pos.Common.Count));
                            }
                            else
                            {
                                if (IsPlusVersionEnabled)
                                    m_PosToUse.Add(new BomPos(pos.Name, false, true, pos.Common.Count));
                                else
                                    m_PosToUse.Add(new BomPos(pos.Name, false, false, pos.Common.Count));
                            }


                        }
                    }
                    else
                    {
                        StructureComponent component1 = se as StructureComponent;
                        if (component1 != null)
                        {
                            StructureCollection list = component1.List;
                            // Children are inserted right after the component, so they are visited
                            // next; for a component at index 2 with children A and B, A goes to 3
                            // and B to 4, and nested components expand depth-first the same way.
                            int offset = 1;
                            foreach (StructureElement element in list)
                            {
                                Positions.Insert(i + offset, element);
                                offset++;
                            }
                        }
                    }
                }
                string sErr = string.Empty;
                // Joins the flagged names with ", " and a "Pos" prefix, e.g. positions 1 and 4
                // give "Pos1, Pos4".
                for (int i = 0; i < errResList.Count; i++)
                {
                    if (i != 0)
                        sErr += ", ";
                    sErr += "Pos" + errResList[i].Name;
                }

                // Stays empty when nothing was flagged, so the view has no hint to show.
                if (sErr != string.Empty)
                    BOMHint = string.Format(GeneralResource.BOMHint + "\n" + sErr);
                else
                    BOMHint = string.Empty;
            }
            catch (Exception e)
            {
                // Whatever was added before the exception stays in PostionsToUse.
                System.Windows.MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Repeats the structure walk and validity checks of GetPosToUse and returns the BomData of
        /// every included position; on an exception it shows the message and returns what was
        /// collected so far.
        /// </summary>
        public List<BomData> GetBillOfMaterialData()
        {
            List<BomData> billofmat = new List<BomData>();

            try
            {
                errResList.Clear();
                IDataElementService elementService = ApplicationServices.getService<IDataElementService>();
                StructureCollection Positions = elementService.Root.RootComponent.List.Clone();
                for (int i = 0; i < Positions.Count; i++)
                {
                    StructureElement se = Positions[i];
                    if (se is IPosition)
                    {
                        IPosition pos = se as IPosition;
                        if (pos != null)
                        {
                            int iErr = 0;

                            // No break here: each error message adds the position to errResList
                            // again, so iErr counts the error messages.
                            for (int j = 0; j < pos.Results.MessageList.Count; j++)
                            {
                                if (pos.Results.MessageList[j].Type == EValidationMessageType.Error)
                                {
                                    iErr++;
                                    errResList.Add(pos);
                                }
                            }

                            if (iErr == 0)
                            {
                                if (pos.FPAnchorL.Alpha != 0 && pos.FPAnchorR.Alpha != 0)
                                {
                                    if (pos.SpacerBoltTL.Thread == "" && pos.SpacerBoltTL.LoadGroup[Pointload.kN] == 0)
                                    {
                                        errResList.Add(pos);
                                        iErr++;
                                    }
                                    else if (pos.SpacerBoltTR.Thread == "" && pos.SpacerBoltTR.LoadGroup[Pointload.kN] == 0)
                                    {
                                        errResList.Add(pos);
                                        iErr++;
                                    }
                                    else if (pos.SpacerBoltBL.Thread == "" && pos.SpacerBoltBL.LoadGroup[Pointload.kN] == 0)
                                    {
                                        errResList.Add(pos);
                                        iErr++;
                                    }
                                    else if (pos.SpacerBoltBR.Thread == "" && pos.SpacerBoltBR.LoadGroup[Pointload.kN] == 0)
                                    {
                                        errResList.Add(pos);
                                        iErr++;
                                    }
                                }
                                else
                                {
                                    errResList.Add(pos);
                                    iErr++;
                                }
                            }

                            // Rebuilds the display text of BomPos.Name, e.g. name "3" with count 2
                            // gives "Pos 3 (2)"; if two positions share name and count, the first
                            // entry wins, and if none matches POS is null and the position is
                            // skipped.
                            BomPos POS = m_PosToUse.Find(delegate (BomPos bp) { return bp.Name == "Pos " + pos.Name + " (" + pos.Common.Count.ToString() + ")"; });   
                            if (iErr == 0)
                            {
                                // Comparing with true excludes both unchecked (false) and
                                // indeterminate (null) entries.
                                if (POS != null && POS.Inclusiv == true)
                                    billofmat.AddRange(BomData.GetBillOfMaterialData(pos));
                            }
                            else if (IsPlusVersionEnabled)
                            {
                                if (POS != null && POS.Inclusiv == true)
                                    billofmat.AddRange(BomData.GetBillOfMaterialData(pos));
                            }
                        }
                    }
                    else
                    {
                        StructureComponent component1 = se as StructureComponent;
                        if (component1 != null)
                        {
                            StructureCollection list = component1.List;
                            int offset = 1;
                            foreach (StructureElement element in list)
                            {
                                Positions.Insert(i + offset, element);
                                offset++;
                            }
                        }
                    }
                }

            }
            catch (Exception e)
            {
                System.Windows.MessageBox.Show(e.Message);
            }
            // Never null; empty when nothing is included or the walk failed at once.
            return billofmat;
        }
        #endregion Interface Methods
    }


    /// <summary>
    /// Plain holder of a project name, its positions and a tri-state toggle value.
    /// </summary>
    public class project
    {
        public string ProjectName { get; set; }
        public IEnumerable<BomPos> PostionsToUse { get; set; }
        public System.Windows.Automation.ToggleState CheckState { get; set; }
    }

    /// <summary>
    /// One checkable node of the selection tree, either the root or a single position with its
    /// count.
    /// </summary>
    public class BomPos : ViewModelBase
    {
        private string _name;
        private bool? _inclusiv;
        private bool _calculated;
        private int _count;
        private bool reentrancyCheck = false;
        private BomPos parentItem = null;
        private List<BomPos> _postionstouse = null;

        /// <summary>
        /// The constructor stores inclusiv directly, even when calculated is false; only the
        /// property setter enforces that rule.
        /// </summary>
        public BomPos(string name, bool inclusiv, bool calculated, int count = 1)
        {
            _name = name;
            _inclusiv = inclusiv;
            _calculated = calculated;
            _count = count;
        }

        public BomPos ParentItem
        {
            get { return parentItem; }
            set { parentItem = value; }
        }

        /// <summary>
        /// Created lazily on first read, so it is never null.
        /// </summary>
        public List<BomPos> PostionsToUse
        {
            get
            {
                if (_postionstouse == null)
                {
                    _postionstouse = new List<BomPos>();
                }
                return _postionstouse;
            }
        }

        /// <summary>
        /// The root shows the localized project label; any other node shows "Pos &lt;name&gt;
        /// (&lt;count&gt;)", the text GetBillOfMaterialData searches for.
        /// </summary>
        public string Name { get {
                if (_name == "rootproject")
                    return GeneralResource.Project;
                else
                    return "Pos " + _name + " (" + _count.ToString() + ")"; }
            // Stores the raw name; reading it back gives the formatted text, not the value set.
            set { _name = value; }
        }
        public bool Calculated
        {
            get
            {
                return _calculated;
            }
            set
            {
                _calculated = value;
            }
        }
        /// <summary>
        /// Nullable so a tree view can hold an indeterminate state; a write is ignored when the
        /// value is unchanged or Calculated is false, and a change raises a notification named
        /// "CheckState".
        /// </summary>
        public bool? Inclusiv
        {
            get
            {
                return _inclusiv;
            }
            set
            {
                if (_inclusiv != value && _calculated)
                {
                    _inclusiv = value;
                    this.OnPropertyChanged("CheckState");
                }
            }
        }
    }
}
