/*
 * Connects a structure data tree to a drawing canvas and to attached views, keeping the current
 * position as the Model. Model property changes are passed on to every attached view, but only
 * while Enabled is true. When the tree's selection is about to change, the Model is compared with
 * a snapshot taken when it was loaded, and the user is asked whether to save the edits. When the
 * selection has changed, a clone of the selected position becomes the Model and its graphic and
 * anchor points are loaded into the canvas. The canvas is optional throughout; each step that uses
 * it first checks it for null, except the save path.
 */
using System;
using System.Collections.Generic;
using DrawToolsLib;
using SellaVia.Common;
using SellaVia.Data;
using SellaVia.Measurement;
using Mouse = System.Windows.Input.Mouse;
using Cursors = System.Windows.Input.Cursors;
using Application = System.Windows.Application;
using System.ComponentModel;
using System.Windows;
using System.Security.Policy;
using System.Text;
using OBDETIA.Contracts;
using System.Diagnostics;

namespace OBDETIA.Project
{
    internal class ViewController : OBDETIA.Contracts.IViewController, IDataElementService
    {
        #region Ctor
        #region Fields
        /// <summary>
        /// Views whose ModelPropertyChanged is subscribed to PropertyChanged; the list keeps a view
        /// from being subscribed twice.
        /// </summary>
        private List<IView> m_listener = null;
        private IModel m_model = null;
        private string m_workPlace = string.Empty;
        private StructureData m_dataControler = null;
        /// <summary>
        /// True only while DataSelectedElementChanged runs, so callers can tell a change made by
        /// the selection from a user edit.
        /// </summary>
        private bool isDataWritingBack = false;
        private DrawingCanvas m_drawingcanvas = null;
        /// <summary>
        /// Copy of the position as it was when loaded or stored in the tree. Null means there is
        /// nothing to compare with, so a selection change never prompts.
        /// </summary>
        private IPosition m_orginalPositionBuffer = null;
        /// <summary>
        /// Stays null until OnApplicationServiceLoadFinished runs, so results are not shown before
        /// that.
        /// </summary>
        private ICalculationService calculationService = null;
        #endregion

        #region .ctor
        /// <summary>
        /// Enabled starts false, so setting Model here raises no PropertyChanged.
        /// </summary>
        public ViewController() : base()
        {
            this.m_listener = new List<IView>();
            Position position = new Position();
            position.Text = "1";
            Model = position;

            this.m_dataControler = new OBDETIAData();
            this.m_dataControler.Changed = false;
            IsDialogRequestEnabled = true;

            // This is the same object as the Model, so edits to the starting Model also change the
            // specification for new positions until a position is selected.
            StructureComponent.SpecificationForNewPosition = position;
        
            this.m_dataControler.SelectedElementChanging += DataSelectedElementChanging;
            this.m_dataControler.SelectedElementChanged += DataSelectedElementChanged;
            this.m_dataControler.SelectedElementTypeChanged += OnDataSelectedElementTypeChanged;
        }
        #endregion
        #endregion

        #region IViewController

        public string Name
        {
            get
            {
                return this.GetType().FullName;
            }
        }

        public void OnApplicationServiceLoadFinished(IApplicationService sender)
        {
            this.calculationService = sender.GetService<ICalculationService>();
        }

        public bool Enabled { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
        public event SellaVia.Common.IWorkPlace.WorkPlaceChangedEventHandler WorkPlaceChanged;
        #region Implementation

        #region Properties

        public IModel Model
        {
            get
            {
                return this.m_model;
            }
            set
            {
                // Only the same instance is skipped. An equal but different instance is still
                // rebound and raises the event.
                if ( object.ReferenceEquals( value, this.Model ) )
                    return;

                IModel model1 = this.Model;
                IModel model2 = value;
                // The handler moves from the old model to the new one, so only the current model's
                // changes reach the views.
                if ( model1 != null )
                    model1.PropertyChanged -= new PropertyChangedEventHandler( this.ModelPropertyChanged );
                if ( model2 != null )
                    model2.PropertyChanged += new PropertyChangedEventHandler( this.ModelPropertyChanged );

                this.m_model = model2;
                this.firePropertyChanged( this, new PropertyChangedEventArgs( "IModel" ) );
            }
        }

        public string WorkPlace
        {
            get
            {
            return this.m_workPlace;
            }
            set
            {
            // string.Equals allows null on either side, and no event is raised when the value does
            // not change.
            if ( string.Equals( this.m_workPlace, value ) )
                return;
            this.m_workPlace = value;
            this.fireWorkPlaceChanged();
            }
        }

        public DrawingCanvas drawingCanvas
        {
            get
            {
            return this.m_drawingcanvas;
            }
            set
            {
            this.m_drawingcanvas = value;
            }
        }

        public bool IsDataWritingBack
        {
            get
            {
            return this.isDataWritingBack;
            }
        }

        #endregion

        #region Methods

        public void Dispose()
        {

        }

        public void Attach(IView view)
        {
            // A null view, or one that is already attached, is ignored, so each view gets at most
            // one handler.
            bool isNewView = view != null && !this.m_listener.Contains(view);
            if ( !isNewView )
                return;
            this.PropertyChanged += new PropertyChangedEventHandler( view.ModelPropertyChanged );
            this.m_listener.Add( view );
        }

        public void Detach(IView view)
        {
            bool isAttached = view != null && this.m_listener.Contains( view );
            if ( !isAttached )
                return;
            // A new delegate with the same target and method removes the one added in Attach,
            // because delegate equality compares target and method.
            this.PropertyChanged -= new PropertyChangedEventHandler( view.ModelPropertyChanged );
            this.m_listener.Remove( view );
        }


        /// <summary>
        /// The model's own sender and arguments are passed on unchanged, so views see which model
        /// raised the change.
        /// </summary>
        public void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.firePropertyChanged( sender, e );
        }
        /// <summary>
        /// Refreshes the <see cref="IModel" /> to update all views
        /// wich are connected to this controller.
        /// </summary>
        public void Refresh()
        {
            this.firePropertyChanged(this, new PropertyChangedEventArgs("IModel"));
        }

        public void Clear()
        {
            // Resets to a new position named "1", clears the canvas drawing, puts its six anchor
            // points at the new position's defaults in centimetres, and marks the data as
            // unchanged.
            Position position = new Position();
            position.Text = "1";

            if ( drawingCanvas != null )
            {
                drawingCanvas.LoadFromString("");
                drawingCanvas.PtL1 = new System.Windows.Point( position.FPAnchorL.x[Linear.cm], position.FPAnchorL.y[Linear.cm] );
                drawingCanvas.PtL2 = new System.Windows.Point( position.SpacerBoltTL.x[Linear.cm], position.SpacerBoltTL.y[Linear.cm] );
                drawingCanvas.PtL3 = new System.Windows.Point( position.SpacerBoltBL.x[Linear.cm], position.SpacerBoltBL.y[Linear.cm] );
                drawingCanvas.PtR1 = new System.Windows.Point( position.FPAnchorR.x[Linear.cm], position.FPAnchorR.y[Linear.cm] );
                drawingCanvas.PtR2 = new System.Windows.Point( position.SpacerBoltTR.x[Linear.cm], position.SpacerBoltTR.y[Linear.cm] );
                drawingCanvas.PtR3 = new System.Windows.Point( position.SpacerBoltBR.x[Linear.cm], position.SpacerBoltBR.y[Linear.cm] );
                drawingCanvas.RefreshLoadedGraphics();
            }

            Model = position;
            m_dataControler.Changed = false;
        }

        public void CreateNewPos(string posName)
        {
            Position position = new Position();
            position.Text = posName;
            // The new position is added to the tree and selected. The buffer takes whatever
            // AddElement returns, or null when that is not an IPosition.
            m_orginalPositionBuffer = Root.AddElement(position, true) as IPosition;

            Model = position;
        }

        public void ResetPos()
        {
            // Model must be a Position here, because model.Name is read without a null check.
            Position model = Model as Position;
            string posName = model.Name;
            
            Position position = new Position();
            // Only the name is kept; every other value comes from a new Position.
            position.Name = posName;
         
            if ( drawingCanvas != null )
            {
                drawingCanvas.LoadFromString("");
                drawingCanvas.PtL1 = new System.Windows.Point( position.FPAnchorL.x[Linear.cm], position.FPAnchorL.y[Linear.cm] );
                drawingCanvas.PtL2 = new System.Windows.Point( position.SpacerBoltTL.x[Linear.cm], position.SpacerBoltTL.y[Linear.cm] );
                drawingCanvas.PtL3 = new System.Windows.Point( position.SpacerBoltBL.x[Linear.cm], position.SpacerBoltBL.y[Linear.cm] );
                drawingCanvas.PtR1 = new System.Windows.Point( position.FPAnchorR.x[Linear.cm], position.FPAnchorR.y[Linear.cm] );
                drawingCanvas.PtR2 = new System.Windows.Point( position.SpacerBoltTR.x[Linear.cm], position.SpacerBoltTR.y[Linear.cm] );
                drawingCanvas.PtR3 = new System.Windows.Point( position.SpacerBoltBR.x[Linear.cm], position.SpacerBoltBR.y[Linear.cm] );
                drawingCanvas.RefreshLoadedGraphics();
            }

            // The tree element is found by the old model's Text. When the current component has no
            // such element, only the Model and the canvas are reset.
            StructureElement selectedElement = GetCurrentComponentElement(model);
            if ( selectedElement != null ) 
                m_orginalPositionBuffer = Root.ReplaceElement(selectedElement, position) as IPosition;

            Model = position;
        }

        public void Add(StructureElement element)
        {
            Add( element, doSelect: true );
        }

        public void Add(StructureElement element, bool doSelect)
        {
            this.m_orginalPositionBuffer = Root.AddElement(element, doSelect) as IPosition;
        }

        /// <summary>
        /// True when the current component holds an element with the same Text as the given
        /// element; a null element gives false.
        /// </summary>
        public bool Constains(DataElement element)
        {
            return ( GetCurrentComponentElement ( element ) != null );
        }

        public StructureElement GetCurrentComponentElement(DataElement element)
        {
            // The match is by Text, not by reference, so an element that is not itself in the tree
            // can still be matched.
            if ( element != null )
                return Root.CurrentComponentContains(element.Text);

            else return null;
        }

        public void ReplaceDataElement(StructureElement oldElement, StructureElement newElement)
        {
            this.m_orginalPositionBuffer = Root.ReplaceElement(oldElement, newElement) as IPosition;
        }

        public StructureData Root
        {
            get
            {
                return this.m_dataControler;
            }
        }

        /// <summary>
        /// Event-method wich is fireed when a new data selection comes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void DataSelectedElementChanged(object sender, EventArgs e)
        {
            this.isDataWritingBack = true;
            StructureData data = sender as StructureData;
            if ( data != null )
            {
                // Nothing selected, or a component selected: views are told "StructureComponent"
                // and the snapshot is cleared, so leaving this selection never prompts.
                if ( data.SelectedElement is StructureComponent ||
                     data.SelectedElement == null )
                {
                    this.firePropertyChanged( this, new PropertyChangedEventArgs( "StructureComponent" ) );
                    m_orginalPositionBuffer = null;
                }
                else if ( data.SelectedElement is IPosition )
                {
                    // Three separate clones are made: pos becomes the Model, one becomes the
                    // specification for new positions, and one becomes the snapshot. Editing the
                    // Model therefore changes neither the tree element nor the snapshot, so a
                    // later comparison can spot the edits.
                    IPosition pos = ( IPosition ) data.SelectedElement.Clone();
                    StructureComponent.SpecificationForNewPosition = ( ( IClonable<IPosition> ) pos ).Clone() as StructurePosition;
                    if ( drawingCanvas != null )
                        drawingCanvas.LoadFromString( pos.Graphic.GraphicString );
                    Model = pos;

                    m_orginalPositionBuffer = ( ( IClonable<IPosition> ) pos ).Clone();
                    if ( drawingCanvas != null )
                    {
                        drawingCanvas.PtL1 = new System.Windows.Point( pos.FPAnchorL.x[Linear.cm], pos.FPAnchorL.y[Linear.cm] );
                        drawingCanvas.PtL2 = new System.Windows.Point( pos.SpacerBoltTL.x[Linear.cm], pos.SpacerBoltTL.y[Linear.cm] );
                        drawingCanvas.PtL3 = new System.Windows.Point( pos.SpacerBoltBL.x[Linear.cm], pos.SpacerBoltBL.y[Linear.cm] );
                        drawingCanvas.PtR1 = new System.Windows.Point( pos.FPAnchorR.x[Linear.cm], pos.FPAnchorR.y[Linear.cm] );
                        drawingCanvas.PtR2 = new System.Windows.Point( pos.SpacerBoltTR.x[Linear.cm], pos.SpacerBoltTR.y[Linear.cm] );
                        drawingCanvas.PtR3 = new System.Windows.Point( pos.SpacerBoltBR.x[Linear.cm], pos.SpacerBoltBR.y[Linear.cm] );
                    }

                    if ( drawingCanvas != null )
                        drawingCanvas.RefreshLoadedGraphics();

                    // Results are shown only when the controller is enabled and the calculation
                    // service has been supplied.
                    if (Enabled && this.calculationService != null)
                    {
                        this.calculationService.ShowResults();
                    }
                }
            }
            // Puts back the arrow cursor that DataSelectedElementChanging set to Wait.
            Application.Current.MainWindow.Cursor = Cursors.Arrow;
            this.isDataWritingBack = false;
        }
        
        public void DataSelectedElementChanging(object sender, EventArgs e)
        {
            Application.Current.MainWindow.Cursor = Cursors.Wait;
            SellaVia.Data.HandledEventArgs args = e as SellaVia.Data.HandledEventArgs;
            if ( args != null && Model != null )
            {
                // No prompt is needed when there is no snapshot, or when the snapshot still equals
                // the Model (that is, there are no unsaved edits).
                bool handle =  this.m_orginalPositionBuffer == null ||
                                this.m_orginalPositionBuffer.Equals(Model as IPosition);
                if ( !handle )
                {
                    // The two handlers are detached while doPositionChange works on the tree, so
                    // any selection events it raises do not run them again, and then they are
                    // attached again.
                    m_dataControler.SelectedElementChanging -= DataSelectedElementChanging;
                    m_dataControler.SelectedElementChanged -= DataSelectedElementChanged;
                    handle = this.doPositionChange(this.m_orginalPositionBuffer, Model as IPosition);
                    m_dataControler.SelectedElementChanging += DataSelectedElementChanging;
                    m_dataControler.SelectedElementChanged += DataSelectedElementChanged;
                }
                // Handled becomes true only when the change was not accepted: the user chose
                // Cancel, or Model is not an IPosition. Yes and No both leave Handled false.
                args.Handled = !handle;
            }
        }

        #region positionChangeEventhandlers
        /// <summary>
        /// Returns true when the original is no longer in the current component, because there is
        /// nothing to save. Otherwise the user is asked: Yes saves the canvas and the position
        /// data, then replaces the original element in the tree with current, and returns true; No
        /// returns true without saving; Cancel returns false. A null current returns false.
        /// </summary>
        public bool doPositionChange(IPosition orginal, IPosition current)
        {
            if ( current != null )
            {
                if ( GetCurrentComponentElement( orginal as StructurePosition ) == null )
                    return true;

                PositionChangeEventArgs changeArgs = getPositionChangeResult(current.Name);
    
                if ( changeArgs.Result == EPositionChangeEventResult.UpdatePosition )
                {
                    // The canvas must be set when the user answers Yes, because it is used here
                    // without a null check.
                    current.Graphic.GraphicString = drawingCanvas.SaveAsString();
                    StringBuilder sb = new StringBuilder();
                    // The values are wrapped in one root element. For example, values "<A>1</A>"
                    // give "<OBDETIA_CALCULATION><A>1</A></OBDETIA_CALCULATION>".
                    sb.Append("<OBDETIA_CALCULATION>");
                    sb.Append(current.GetXMLValues());
                    sb.Append("</OBDETIA_CALCULATION>");
                    drawingCanvas.PositionStr = sb.ToString();

                    if ( drawingCanvas.GetPanelGraphic() != null )
                        drawingCanvas.GetPanelGraphic().RefreshDrawing();

                    // The tree element is looked up again by the original's Text, and current then
                    // takes its place.
                    ReplaceDataElement(GetCurrentComponentElement( orginal as StructurePosition ), current as StructureElement);
                }
                // Both UpdatePosition and DoNotUpdatePosition allow the selection to move on.
                return ( changeArgs.Result != EPositionChangeEventResult.Cancel );
            }
            else
                return false;
        }

        private PositionChangeEventArgs getPositionChangeResult(string positionName)
        {
            PositionChangeEventArgs changeArgs = new PositionChangeEventArgs();

            // The resource text is a format string, and the position name is put into its first
            // placeholder.
            string message = string.Format(
                OBDETIA.Project.Resources.ProjectResource.SWITCHPOSCHANGED, 
                positionName);
            
            MessageBoxResult result = MessageBox.Show(
                message, 
                "OBDETIA Position", 
                MessageBoxButton.YesNoCancel, 
                MessageBoxImage.Question);

            // Yes maps to UpdatePosition and No to DoNotUpdatePosition. Any other result,
            // including Cancel, maps to Cancel.
            if (result == MessageBoxResult.Yes)
                changeArgs.Result = EPositionChangeEventResult.UpdatePosition;

            else if (result == MessageBoxResult.No)
                changeArgs.Result = EPositionChangeEventResult.DoNotUpdatePosition;
            else
                changeArgs.Result = EPositionChangeEventResult.Cancel;

            return changeArgs;
        }
        #endregion

        public bool IsDialogRequestEnabled { get; set; }

        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {

        }

        #endregion

        #region Helper

        private void OnDataSelectedElementTypeChanged(object sender, EventArgs e)
        {
            // Each selection type sets a workplace name: a project gives "Project" and a component
            // gives "Component". Anything else, including no selection, gives "Position". Setting
            // the name it already has raises no WorkPlaceChanged.
            if ( m_dataControler.SelectedElement is StructureProject )
            {
                WorkPlace = "Project";
            }
            else if ( m_dataControler.SelectedElement is StructureComponent )
                WorkPlace = "Component";
            else
                WorkPlace = "Position";
        }

        private void firePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Enabled controls both the debug trace and the event. Changes raised while it is
            // false are dropped, not queued, and Refresh can resend the model afterwards.
            if (Enabled)
                Debug.WriteLine("PropertyChanged:\t" + e.PropertyName);
            if (PropertyChanged != null && Enabled)
                PropertyChanged(sender, e);
        }

        private void fireWorkPlaceChanged()
        {
            // Unlike PropertyChanged, this event is raised whether or not Enabled is true.
            if ( WorkPlaceChanged != null )
                WorkPlaceChanged( this, EventArgs.Empty );
        }
        #endregion
        #endregion
        #endregion
    }
}
