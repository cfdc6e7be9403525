/*
 * Code-behind for a ribbon that drives a drawing canvas owned by the main window's client page.
 * `getDiagram` finds that canvas, and the other handlers share it through the `diagram` field.
 * Tool buttons and panel galleries switch the canvas tool. `updateDefaultAnkerLage` resets the
 * default anchor and spacer bolt coordinates on the view model's position and copies them into the
 * canvas points. Other handlers cover zoom, grid, snap, language, the plugin buttons, the FEM
 * viewer launch, registration, update checks and the report buttons. The constructor finds the
 * canvas before it creates the bindings, so they take whatever canvas `getDiagram` found at that
 * moment.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using OBDETIA.ViewModel;
using SellaVia.Common;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Docking;
using OBDETIA.Contracts;
using OBDETIA.Services;
using SellaVia.SoftReg;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using DrawToolsLib;
using SellaVia.Measurement;
using System.Windows.Interop;
using Telerik.Windows;
using System.Threading;
using System.Windows.Media.Animation;

namespace OBDETIA.Windows.Controls
{
    /// <summary>
    /// Interaction logic for RibbonPage.xaml
    /// </summary>
    public partial class RibbonPage : InputControlBase<RibbonPageViewModel>
    {
        /// <summary>
        /// Set by `UndoRedo` while it handles a selection in an open undo or redo popup. A nested
        /// selection change during that handling then skips the popup logic.
        /// </summary>
        private bool isRecursion;
        /// <summary>
        /// Fetched once in the constructor. Only the plus toggle handlers read it, to check the
        /// unlock state and to switch the feature on or off.
        /// </summary>
        private IPlusService plusService;
        /// <summary>
        /// The canvas owned by the client page. It stays null until `getDiagram` finds a
        /// `ClientPage` under the main window. Several handlers call `getDiagram` again while it is
        /// still null.
        /// </summary>
        private DrawingCanvas diagram = null;
        /// <summary>
        /// True until the first `Loaded` event has run. `ShowPlugInTab` only builds plugin buttons
        /// while it is true, so a later `Loaded` adds no duplicate buttons.
        /// </summary>
        private bool isStart = true;

        /// <summary>
        /// The order matters: the events are hooked and the canvas is located before any binding is
        /// created. Each binding captures `diagram` as its `Source` at that moment.
        /// `updateDefaultAnkerLage`, called from `InitializeDrawingCanvas`, needs the view model's
        /// position and the canvas to exist already.
        /// </summary>
        public RibbonPage()
        {
            InitializeComponent();

            // Subscribe to events
            SubscribeToEvents();

            // Initialize the diagram
            InitializeDrawingCanvas();

            // Kept for the plus toggle, which checks whether the plus feature is unlocked and sets
            // its `Enabled` flag.
            plusService = ApplicationServices.getService<IPlusService>();

            // A toggle is checked when `ToolTypeConverter` matches the canvas `Tool` against the
            // parameter. This binding is one-way, so clicks change the tool through
            // `ToolButton_PreviewMouseDown` and not through the binding.
            buttonToolPointer.SetBinding(RadRibbonToggleButton.IsCheckedProperty, new Binding
            {
                Source = diagram,
                Path = new PropertyPath("Tool"),
                Converter = new ToolTypeConverter(),
                ConverterParameter = "Pointer",
            });

            ///不显示标注
            Binding binding = new Binding
            {
                Source = diagram,
                Path = new PropertyPath("Tool"),
                Converter = new ToolTypeConverter(),
                ConverterParameter = "DimLine",
            };

            // The rectangle tool uses the `PolygonR` tool type. The same tool type is also the
            // default panel that `InitializeDrawingCanvas` prepares.
            buttonToolRectangle.SetBinding(RadRibbonToggleButton.IsCheckedProperty, new Binding
            {
                Source = diagram,
                Path = new PropertyPath("Tool"),
                Converter = new ToolTypeConverter(),
                ConverterParameter = "PolygonR",
            });

            // The L, T and U split buttons use `TwoWay` bindings. A change of their checked state
            // therefore runs the converter's back conversion towards the canvas `Tool`.
            buttonToolPolyL.SetBinding(RadSplitButton.IsCheckedProperty, new Binding
            {
                Source = diagram,
                Path = new PropertyPath("Tool"),
                Converter = new ToolTypeConverter(),
                ConverterParameter = "PolygonL",
                Mode = BindingMode.TwoWay
            });

            buttonToolPolyT.SetBinding(RadSplitButton.IsCheckedProperty, new Binding
            {
                Source = diagram,
                Path = new PropertyPath("Tool"),
                Converter = new ToolTypeConverter(),
                ConverterParameter = "PolygonT",
                Mode = BindingMode.TwoWay
            });

            buttonToolPolyU.SetBinding(RadSplitButton.IsCheckedProperty, new Binding
            {
                Source = diagram,
                Path = new PropertyPath("Tool"),
                Converter = new ToolTypeConverter(),
                ConverterParameter = "PolygonU",
                Mode = BindingMode.TwoWay
            });

            // The polygon button reflects the `PolyLine` tool type.
            buttonToolPolygon.SetBinding(RadRibbonToggleButton.IsCheckedProperty, new Binding
            {
                Source = diagram,
                Path = new PropertyPath("Tool"),
                Converter = new ToolTypeConverter(),
                ConverterParameter = "PolyLine",
            });

            Binding binding2 = new Binding
            {
                Source = diagram,
                Path = new PropertyPath("CanDeleteAll"),
                Converter = new NegateBoolConverter(),
            };

            // The open rectangle button reflects the `RectangleOpen` tool; the reinforcing
            // rectangle below reflects `RectangleSup`.
            buttonToolOpenRect.SetBinding(RadRibbonToggleButton.IsCheckedProperty, new Binding
            {
                Source = diagram,
                Path = new PropertyPath("Tool"),
                Converter = new ToolTypeConverter(),
                ConverterParameter = "RectangleOpen",
            });

            buttonToolStrentheningRect.SetBinding(RadRibbonToggleButton.IsCheckedProperty, new Binding
            {
                Source = diagram,
                Path = new PropertyPath("Tool"),
                Converter = new ToolTypeConverter(),
                ConverterParameter = "RectangleSup",
            });

            // Both rectangle buttons are enabled only while the canvas reports `CanDeleteAll`,
            // that is, while it has something these tools can work on.
            buttonToolOpenRect.SetBinding(RadRibbonToggleButton.IsEnabledProperty, new Binding
            {
                Source = diagram,
                Path = new PropertyPath("CanDeleteAll"),
            });

            buttonToolStrentheningRect.SetBinding(RadRibbonToggleButton.IsEnabledProperty, new Binding
            {
                Source = diagram,
                Path = new PropertyPath("CanDeleteAll"),
            });

            // Undo and Redo follow the canvas history flags directly, so no code here has to
            // enable or disable them.
            UndoButton.SetBinding(UIElement.IsEnabledProperty, new Binding
            {
                Source = diagram,
                Path = new PropertyPath("CanUndo"),
            });

            RedoButton.SetBinding(UIElement.IsEnabledProperty, new Binding
            {
                Source = diagram,
                Path = new PropertyPath("CanRedo"),
            });
        }

        /// <summary>
        /// Only a change of `Position` is handled. The five buttons whose command parameter is the
        /// position get the new object and re-evaluate their commands.
        /// </summary>
        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Position":
                    refreshButtonCommand(btCalculate, ViewModel.Position);
                    refreshButtonCommand(RibCalculate, ViewModel.Position);
                    refreshButtonCommand(btApply, ViewModel.Position);
                    refreshButtonCommand(MergedReportButton, ViewModel.Position);
                    refreshButtonCommand(DTKatalogButton, ViewModel.Position);
                    break;
            }
        }

        /// <summary>
        /// Assigning the parameter alone does not make the button query the command again. Setting
        /// `Command` to null and back makes the button detach and reattach, so `CanExecute` runs
        /// with the new parameter and `IsEnabled` updates.
        /// </summary>
        private void refreshButtonCommand(RadRibbonButton target, object parameter)
        {
            target.CommandParameter = parameter;
            var command = target.Command;
            target.Command = null;
            target.Command = command;
        }
        /// <summary>
        /// Searches two levels of the main window's logical tree: its `Grid` children, then their
        /// `ClientPage` children. The `break` ends only the inner loop, so a `ClientPage` in a
        /// later `Grid` would replace the one found earlier. Without a running application, a main
        /// window or a `ClientPage`, `diagram` stays null and the command wiring is skipped.
        /// </summary>
        private void getDiagram()
        {
            if (Application.Current != null)
            {
                Window root = Application.Current.MainWindow;
                if (root != null)
                    foreach (var obj in LogicalTreeHelper.GetChildren(root))
                    {
                        if ((obj != null) && (obj is Grid))
                        {
                            Grid grid = obj as Grid;
                            foreach (var obj2 in LogicalTreeHelper.GetChildren(grid))
                            {
                                if ((obj2 != null) && (obj2 is ClientPage))
                                {
                                    ClientPage clientPage = obj2 as ClientPage;
                                    diagram = clientPage.diagram;
                                    // ResetLayout is bound on the client page, not on the window, and
                                    // both Calculate buttons run the general input pane's command.
                                    LayoutButton.CommandTarget = clientPage;
                                    // Both calculate buttons get one command instance, so they
                                    // enable and disable together.
                                    btCalculate.Command = RibCalculate.Command = clientPage.generalInput.ViewModel.CalculationCommand;
                                    break;
                                }
                            }
                        }
                    }
            }
        }

        /// <summary>
        /// Selecting an entry in the redo dropdown list routes to the shared handler with `isUndo`
        /// false.
        /// </summary>
        private void RedoSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UndoRedo(sender as ListBox, false);
        }

        /// <summary>
        /// Selecting an entry in the undo dropdown list routes to the shared handler with `isUndo`
        /// true.
        /// </summary>
        private void UndoSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UndoRedo(sender as ListBox, true);
        }

        /// <summary>
        /// Acts only while the split button that hosts the list has its popup open, and then closes
        /// it. A selection change raised while the popup is already closed only clears the
        /// selection again.
        /// </summary>
        private void UndoRedo(ListBox listBox, bool isUndo)
        {
            if (listBox == null)
            {
                return;
            }

            if (!this.isRecursion)
            {
                RadRibbonSplitButton parentOfType = listBox.ParentOfType<RadRibbonSplitButton>();
                if (parentOfType != null && parentOfType.IsOpen)
                {
                    // Raised around the selection handling so that a re-entrant `SelectionChanged`
                    // does not run this block a second time.
                    this.isRecursion = true;
                    int selectedIndex = listBox.SelectedIndex;
                    int num = 0;
                    while (num <= selectedIndex)
                    {
                        num++;
                    }
                    this.isRecursion = false;
                    parentOfType.IsOpen = false;
                }
            }
            // Clearing the selection means picking the same entry again is still a change and
            // raises `SelectionChanged`. The clearing itself raises one more event, which finds
            // the popup closed and does nothing further.
            listBox.SelectedItem = null;
        }
        /// <summary>
        /// Closes the backstage view and returns to the ribbon tabs.
        /// </summary>
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            Ribbon.IsBackstageOpen = false;
        }

        #region Canvas

        #region Canvas-Links
        /// <summary>
        /// Builds one square of side `DisplayGridWidth`, filled with `backcolor` and outlined by a
        /// 1-unit pen in `gridcolor`. The square is tiled in absolute units, so a width of 20 draws
        /// grid lines every 20 units at any canvas size. `Stretch.None` keeps the tile and pen at
        /// their real size.
        /// </summary>
        private DrawingBrush cresteGridBackroundBrush(double DisplayGridWidth, Color backcolor, Color gridcolor)
        {
            var drawingGroup = new DrawingBrush(new GeometryDrawing(new SolidColorBrush(backcolor), new Pen(new SolidColorBrush(gridcolor), 1d), new RectangleGeometry(new Rect(0d, 0d, DisplayGridWidth, DisplayGridWidth))))
            {
                Stretch = Stretch.None,
                TileMode = TileMode.Tile,
                Viewport = new Rect(0d, 0d, DisplayGridWidth, DisplayGridWidth),
                ViewportUnits = BrushMappingMode.Absolute
            };
            return drawingGroup;
        }

        /// <summary>
        /// Replaces the canvas background with a new grid brush whenever the cell width changes. An
        /// empty spinner value, or a canvas that still cannot be found, leaves the background as it
        /// was.
        /// </summary>
        private void CellWidthSpinner_OnValueChanged(object sender, RadRangeBaseValueChangedEventArgs e)
        {
            if (diagram == null) getDiagram();
            if ((diagram != null) && (CellWidthSpinner != null) && CellWidthSpinner.Value.HasValue)
            {
                diagram.Background = cresteGridBackroundBrush(CellWidthSpinner.Value.Value, Colors.White, Colors.LightGray);   
            }
        }

        /// <summary>
        /// The snap value is truncated to an integer by the cast, so 7.8 becomes 7. An empty
        /// spinner leaves the current snap value unchanged.
        /// </summary>
        private void SnapValueSpinner_OnValueChanged(object sender, RadRangeBaseValueChangedEventArgs e)
        {
            if (diagram == null) getDiagram();
            if ((diagram != null) && (SnapValueSpinner != null) && SnapValueSpinner.Value.HasValue)
                diagram.SnapValue = (int)SnapValueSpinner.Value.Value;
        }
        #endregion

        #region Canvas-Panels
        /// <summary>
        /// Writes default coordinates in cm for the two anchors and the four spacer bolts of the
        /// current position, chosen by panel shape and variant index. It then clears the other
        /// galleries and copies the six points into the canvas. Example with `sb_l` 100 and `sb_h`
        /// 60: `dist` is 30 and `cm` is 50. Both anchors sit at x 20, y 20. Every bolt sits 20 left
        /// of its anchor, at x 0. The top bolts are at y 15 and the bottom bolts at `lw`/`rw`.
        /// </summary>
        private void updateDefaultAnkerLage(ToolType type, int index)
        {
            double dist = ViewModel.Position.Geometry.sb_h[Linear.cm] / 2;
            double cm = ViewModel.Position.Geometry.sb_l[Linear.cm] / 2;
            // A bottom bolt of kind `Konstructiv` sits at y 0; any other kind sits at y 15. `lw`
            // and `rw` are read before the switch, and the switch does not write `Kat`.
            double lw = ViewModel.Position.SpacerBoltBL.Kat == ESuportArt.Konstructiv ? 0 : 15;
            double rw = ViewModel.Position.SpacerBoltBR.Kat == ESuportArt.Konstructiv ? 0 : 15;
            switch (type)
            {
            // The rectangle shape has one layout, so `index` is ignored. All three galleries are
            // cleared because no L, T or U variant is active any more.
            case ToolType.PolygonR:
                ViewModel.Position.FPAnchorL.x[Linear.cm] = ViewModel.Position.Geometry.sb_l[Linear.cm] / 5;
                ViewModel.Position.FPAnchorL.y[Linear.cm] = 20;
                ViewModel.Position.FPAnchorR.x[Linear.cm] = ViewModel.Position.Geometry.sb_l[Linear.cm] / 5;
                ViewModel.Position.FPAnchorR.y[Linear.cm] = 20;
                // Each bolt's x is taken from its anchor's x, so the anchor must be written before
                // its bolts.
                ViewModel.Position.SpacerBoltTL.x[Linear.cm] = ViewModel.Position.FPAnchorL.x[Linear.cm] - 20;
                ViewModel.Position.SpacerBoltTL.y[Linear.cm] = 15;
                ViewModel.Position.SpacerBoltTR.x[Linear.cm] = ViewModel.Position.FPAnchorR.x[Linear.cm] - 20;
                ViewModel.Position.SpacerBoltTR.y[Linear.cm] = 15;
                ViewModel.Position.SpacerBoltBL.x[Linear.cm] = ViewModel.Position.FPAnchorL.x[Linear.cm] - 20;
                ViewModel.Position.SpacerBoltBL.y[Linear.cm] = lw;
                ViewModel.Position.SpacerBoltBR.x[Linear.cm] = ViewModel.Position.FPAnchorR.x[Linear.cm] - 20;
                ViewModel.Position.SpacerBoltBR.y[Linear.cm] = rw;

                TGallery.SelectedIndex = -1;
                LGallery.SelectedIndex = -1;
                UGallery.SelectedIndex = -1;
                break;
            // The U shape uses the same values as the rectangle. Only the T and L galleries are
            // cleared, so the U gallery keeps its own selection.
            case ToolType.PolygonU:
                ViewModel.Position.FPAnchorL.x[Linear.cm] = ViewModel.Position.Geometry.sb_l[Linear.cm] / 5;
                ViewModel.Position.FPAnchorL.y[Linear.cm] = 20;
                ViewModel.Position.FPAnchorR.x[Linear.cm] = ViewModel.Position.Geometry.sb_l[Linear.cm] / 5;
                ViewModel.Position.FPAnchorR.y[Linear.cm] = 20;
                ViewModel.Position.SpacerBoltTL.x[Linear.cm] = ViewModel.Position.FPAnchorL.x[Linear.cm] - 20;
                ViewModel.Position.SpacerBoltTL.y[Linear.cm] = 15;
                ViewModel.Position.SpacerBoltTR.x[Linear.cm] = ViewModel.Position.FPAnchorR.x[Linear.cm] - 20;
                ViewModel.Position.SpacerBoltTR.y[Linear.cm] = 15;
                ViewModel.Position.SpacerBoltBL.x[Linear.cm] = ViewModel.Position.FPAnchorL.x[Linear.cm] - 20;
                ViewModel.Position.SpacerBoltBL.y[Linear.cm] = lw;
                ViewModel.Position.SpacerBoltBR.x[Linear.cm] = ViewModel.Position.FPAnchorR.x[Linear.cm] - 20;
                ViewModel.Position.SpacerBoltBR.y[Linear.cm] = rw;

                TGallery.SelectedIndex = -1;
                LGallery.SelectedIndex = -1;
                break;
            // The variant decides which points are raised by `dist`. Variant 0 raises the
            // bottom-right bolt, 1 the right anchor and top-right bolt, 2 the left anchor and
            // top-left bolt, and 3 the bottom-left bolt. With `dist` 30, variant 1 puts the right
            // anchor at y 50 and the top-right bolt at y 45. Any other index writes nothing, and
            // the canvas receives the previous values.
            case ToolType.PolygonL:
                switch (index)
                {
                case 0://L
                    ViewModel.Position.FPAnchorL.x[Linear.cm] = ViewModel.Position.Geometry.sb_l[Linear.cm] / 5;
                    ViewModel.Position.FPAnchorL.y[Linear.cm] = 20;
                    ViewModel.Position.FPAnchorR.x[Linear.cm] = ViewModel.Position.Geometry.sb_l[Linear.cm] / 5;
                    ViewModel.Position.FPAnchorR.y[Linear.cm] = 20;
                    ViewModel.Position.SpacerBoltTL.x[Linear.cm] = ViewModel.Position.FPAnchorL.x[Linear.cm] - 20;
                    ViewModel.Position.SpacerBoltTL.y[Linear.cm] = 15;
                    ViewModel.Position.SpacerBoltTR.x[Linear.cm] = ViewModel.Position.FPAnchorR.x[Linear.cm] - 20;
                    ViewModel.Position.SpacerBoltTR.y[Linear.cm] = 15;
                    ViewModel.Position.SpacerBoltBL.x[Linear.cm] = ViewModel.Position.FPAnchorL.x[Linear.cm] - 20;
                    ViewModel.Position.SpacerBoltBL.y[Linear.cm] =  lw;
                    ViewModel.Position.SpacerBoltBR.x[Linear.cm] = ViewModel.Position.FPAnchorR.x[Linear.cm] - 20;
                    ViewModel.Position.SpacerBoltBR.y[Linear.cm] = dist +  rw;
                    break;
                case 1:
                    ViewModel.Position.FPAnchorL.x[Linear.cm] = ViewModel.Position.Geometry.sb_l[Linear.cm] / 5;
                    ViewModel.Position.FPAnchorL.y[Linear.cm] = 20;
                    ViewModel.Position.FPAnchorR.x[Linear.cm] = ViewModel.Position.Geometry.sb_l[Linear.cm] / 5;
                    ViewModel.Position.FPAnchorR.y[Linear.cm] = dist + 20;
                    ViewModel.Position.SpacerBoltTL.x[Linear.cm] = ViewModel.Position.FPAnchorL.x[Linear.cm] - 20;
                    ViewModel.Position.SpacerBoltTL.y[Linear.cm] = 15;
                    ViewModel.Position.SpacerBoltTR.x[Linear.cm] = ViewModel.Position.FPAnchorR.x[Linear.cm] - 20;
                    ViewModel.Position.SpacerBoltTR.y[Linear.cm] = dist + 15;
                    ViewModel.Position.SpacerBoltBL.x[Linear.cm] = ViewModel.Position.FPAnchorL.x[Linear.cm] - 20;
                    ViewModel.Position.SpacerBoltBL.y[Linear.cm] = lw;
                    ViewModel.Position.SpacerBoltBR.x[Linear.cm] = ViewModel.Position.FPAnchorR.x[Linear.cm] - 20;
                    ViewModel.Position.SpacerBoltBR.y[Linear.cm] = rw;
                    break;
                case 2:
                    ViewModel.Position.FPAnchorL.x[Linear.cm] = ViewModel.Position.Geometry.sb_l[Linear.cm] / 5;
                    ViewModel.Position.FPAnchorL.y[Linear.cm] = dist + 20;
                    ViewModel.Position.FPAnchorR.x[Linear.cm] = ViewModel.Position.Geometry.sb_l[Linear.cm] / 5;
                    ViewModel.Position.FPAnchorR.y[Linear.cm] = 20;
                    ViewModel.Position.SpacerBoltTL.x[Linear.cm] = ViewModel.Position.FPAnchorL.x[Linear.cm] - 20;
                    ViewModel.Position.SpacerBoltTL.y[Linear.cm] = dist +15;
                    ViewModel.Position.SpacerBoltTR.x[Linear.cm] = ViewModel.Position.FPAnchorR.x[Linear.cm] - 20;
                    ViewModel.Position.SpacerBoltTR.y[Linear.cm] =  15;
                    ViewModel.Position.SpacerBoltBL.x[Linear.cm] = ViewModel.Position.FPAnchorL.x[Linear.cm] - 20;
                    ViewModel.Position.SpacerBoltBL.y[Linear.cm] =  lw;
                    ViewModel.Position.SpacerBoltBR.x[Linear.cm] = ViewModel.Position.FPAnchorR.x[Linear.cm] - 20;
                    ViewModel.Position.SpacerBoltBR.y[Linear.cm] =  rw;
                    break;
                case 3:
                    ViewModel.Position.FPAnchorL.x[Linear.cm] = ViewModel.Position.Geometry.sb_l[Linear.cm] / 5;
                    ViewModel.Position.FPAnchorL.y[Linear.cm] = 20;
                    ViewModel.Position.FPAnchorR.x[Linear.cm] = ViewModel.Position.Geometry.sb_l[Linear.cm] / 5;
                    ViewModel.Position.FPAnchorR.y[Linear.cm] = 20;
                    ViewModel.Position.SpacerBoltTL.x[Linear.cm] = ViewModel.Position.FPAnchorL.x[Linear.cm] - 20;
                    ViewModel.Position.SpacerBoltTL.y[Linear.cm] = 15;
                    ViewModel.Position.SpacerBoltTR.x[Linear.cm] = ViewModel.Position.FPAnchorR.x[Linear.cm] - 20;
                    ViewModel.Position.SpacerBoltTR.y[Linear.cm] = 15;
                    ViewModel.Position.SpacerBoltBL.x[Linear.cm] = ViewModel.Position.FPAnchorL.x[Linear.cm] - 20;
                    ViewModel.Position.SpacerBoltBL.y[Linear.cm] = dist + lw;
                    ViewModel.Position.SpacerBoltBR.x[Linear.cm] = ViewModel.Position.FPAnchorR.x[Linear.cm] - 20;
                    ViewModel.Position.SpacerBoltBR.y[Linear.cm] =  rw;
                    break;
                }
                // Clears the T and U galleries but keeps the L gallery's selection.
                TGallery.SelectedIndex = -1;
                UGallery.SelectedIndex = -1;
                break;
            // Variant 0 raises both bottom bolts by `dist`, and 2 raises both anchors and both top
            // bolts. Variants 1 and 3 move the right or the left anchor further right by 0.6 ×
            // `cm`. With `sb_l` 100 that gives 0.6 × 50 + 20 = 50, and its bolts follow at x 30.
            // Any other index writes nothing.
            case ToolType.PolygonT:
                switch (index)
                {
                case 0:
                    ViewModel.Position.FPAnchorL.x[Linear.cm] = ViewModel.Position.Geometry.sb_l[Linear.cm] / 5;
                    ViewModel.Position.FPAnchorL.y[Linear.cm] = 20;
                    ViewModel.Position.FPAnchorR.x[Linear.cm] = ViewModel.Position.Geometry.sb_l[Linear.cm] / 5;
                    ViewModel.Position.FPAnchorR.y[Linear.cm] = 20;
                    ViewModel.Position.SpacerBoltTL.x[Linear.cm] = ViewModel.Position.FPAnchorL.x[Linear.cm] - 20;
                    ViewModel.Position.SpacerBoltTL.y[Linear.cm] = 15;
                    ViewModel.Position.SpacerBoltTR.x[Linear.cm] = ViewModel.Position.FPAnchorR.x[Linear.cm] - 20;
                    ViewModel.Position.SpacerBoltTR.y[Linear.cm] = 15;
                    ViewModel.Position.SpacerBoltBL.x[Linear.cm] = ViewModel.Position.FPAnchorL.x[Linear.cm] - 20;
                    ViewModel.Position.SpacerBoltBL.y[Linear.cm] = dist + lw;
                    ViewModel.Position.SpacerBoltBR.x[Linear.cm] = ViewModel.Position.FPAnchorR.x[Linear.cm] - 20;
                    ViewModel.Position.SpacerBoltBR.y[Linear.cm] = dist + rw;
                    break;
                case 1:
                    ViewModel.Position.FPAnchorL.x[Linear.cm] = ViewModel.Position.Geometry.sb_l[Linear.cm] / 5;
                    ViewModel.Position.FPAnchorL.y[Linear.cm] = 20;
                    ViewModel.Position.FPAnchorR.x[Linear.cm] = (cm * 0.6) + ViewModel.Position.Geometry.sb_l[Linear.cm] / 5;
                    ViewModel.Position.FPAnchorR.y[Linear.cm] = 20;
                    ViewModel.Position.SpacerBoltTL.x[Linear.cm] = ViewModel.Position.FPAnchorL.x[Linear.cm] - 20;
                    ViewModel.Position.SpacerBoltTL.y[Linear.cm] = 15;
                    ViewModel.Position.SpacerBoltTR.x[Linear.cm] = ViewModel.Position.FPAnchorR.x[Linear.cm] - 20;
                    ViewModel.Position.SpacerBoltTR.y[Linear.cm] = 15;
                    ViewModel.Position.SpacerBoltBL.x[Linear.cm] = ViewModel.Position.FPAnchorL.x[Linear.cm] - 20;
                    ViewModel.Position.SpacerBoltBL.y[Linear.cm] = lw;
                    ViewModel.Position.SpacerBoltBR.x[Linear.cm] = ViewModel.Position.FPAnchorR.x[Linear.cm] - 20;
                    ViewModel.Position.SpacerBoltBR.y[Linear.cm] = rw;
                    break;
                case 2:
                    ViewModel.Position.FPAnchorL.x[Linear.cm] = ViewModel.Position.Geometry.sb_l[Linear.cm] / 5;
                    ViewModel.Position.FPAnchorL.y[Linear.cm] = dist + 20;
                    ViewModel.Position.FPAnchorR.x[Linear.cm] = ViewModel.Position.Geometry.sb_l[Linear.cm] / 5;
                    ViewModel.Position.FPAnchorR.y[Linear.cm] = dist + 20;
                    ViewModel.Position.SpacerBoltTL.x[Linear.cm] = ViewModel.Position.FPAnchorL.x[Linear.cm] - 20;
                    ViewModel.Position.SpacerBoltTL.y[Linear.cm] = dist + 15;
                    ViewModel.Position.SpacerBoltTR.x[Linear.cm] = ViewModel.Position.FPAnchorR.x[Linear.cm] - 20;
                    ViewModel.Position.SpacerBoltTR.y[Linear.cm] = dist + 15;
                    ViewModel.Position.SpacerBoltBL.x[Linear.cm] = ViewModel.Position.FPAnchorL.x[Linear.cm] - 20;
                    ViewModel.Position.SpacerBoltBL.y[Linear.cm] = lw;
                    ViewModel.Position.SpacerBoltBR.x[Linear.cm] = ViewModel.Position.FPAnchorR.x[Linear.cm] - 20;
                    ViewModel.Position.SpacerBoltBR.y[Linear.cm] = rw;
                    break;
                case 3:
                    ViewModel.Position.FPAnchorL.x[Linear.cm] = (cm * 0.6) + ViewModel.Position.Geometry.sb_l[Linear.cm] / 5;
                    ViewModel.Position.FPAnchorL.y[Linear.cm] = 20;
                    ViewModel.Position.FPAnchorR.x[Linear.cm] = ViewModel.Position.Geometry.sb_l[Linear.cm] / 5;
                    ViewModel.Position.FPAnchorR.y[Linear.cm] = 20;
                    ViewModel.Position.SpacerBoltTL.x[Linear.cm] = ViewModel.Position.FPAnchorL.x[Linear.cm] - 20;
                    ViewModel.Position.SpacerBoltTL.y[Linear.cm] = 15;
                    ViewModel.Position.SpacerBoltTR.x[Linear.cm] = ViewModel.Position.FPAnchorR.x[Linear.cm] - 20;
                    ViewModel.Position.SpacerBoltTR.y[Linear.cm] = 15;
                    ViewModel.Position.SpacerBoltBL.x[Linear.cm] = ViewModel.Position.FPAnchorL.x[Linear.cm] - 20;
                    ViewModel.Position.SpacerBoltBL.y[Linear.cm] = lw;
                    ViewModel.Position.SpacerBoltBR.x[Linear.cm] = ViewModel.Position.FPAnchorR.x[Linear.cm] - 20;
                    ViewModel.Position.SpacerBoltBR.y[Linear.cm] = rw;
                    break;
                }

                // Clears the L and U galleries but keeps the T gallery's selection.
                LGallery.SelectedIndex = -1;
                UGallery.SelectedIndex = -1;
                break;
            }

            // Points 1 to 3 of each side are the anchor, the top bolt and the bottom bolt, copied
            // in cm as written above. This dereferences `diagram`, so a canvas must have been
            // found.
            diagram.PtL1 = new Point(ViewModel.Position.FPAnchorL.x[Linear.cm], ViewModel.Position.FPAnchorL.y[Linear.cm]);
            diagram.PtL2 = new Point(ViewModel.Position.SpacerBoltTL.x[Linear.cm], ViewModel.Position.SpacerBoltTL.y[Linear.cm]);
            diagram.PtL3 = new Point(ViewModel.Position.SpacerBoltBL.x[Linear.cm], ViewModel.Position.SpacerBoltBL.y[Linear.cm]);

            diagram.PtR1 = new Point(ViewModel.Position.FPAnchorR.x[Linear.cm], ViewModel.Position.FPAnchorR.y[Linear.cm]);
            diagram.PtR2 = new Point(ViewModel.Position.SpacerBoltTR.x[Linear.cm], ViewModel.Position.SpacerBoltTR.y[Linear.cm]);
            diagram.PtR3 = new Point(ViewModel.Position.SpacerBoltBR.x[Linear.cm], ViewModel.Position.SpacerBoltBR.y[Linear.cm]);
        }
        /// <summary>
        /// The gallery item's `Tag` must parse as an integer variant. Setting `SelectedIndex` to -1
        /// elsewhere raises this event with no selected item, and such events are ignored. When a
        /// panel is already drawn, it is replaced by the chosen variant. Otherwise the tool and
        /// index only prepare the next drawing.
        /// </summary>
        private void LPanel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var gallery = sender as RadGallery;
            if (gallery.SelectedItem != null)
            {
                diagram.Tool = ToolType.PolygonL;
                int k = int.Parse((gallery.SelectedItem as RadGalleryItem).Tag.ToString());
                updateDefaultAnkerLage(ToolType.PolygonL, k);
                diagram.ToolIndex = k;
                if (diagram.GetPanelGraphic() != null)
                {
                    diagram.ReplacePanel(k);
                }
            }
        }

        /// <summary>
        /// Same sequence as the L gallery, for the T shape and its variants.
        /// </summary>
        private void TPanel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var gallery = sender as RadGallery;
            if (gallery.SelectedItem != null)
            {
                diagram.Tool = ToolType.PolygonT;
                int k = int.Parse((gallery.SelectedItem as RadGalleryItem).Tag.ToString());
                updateDefaultAnkerLage(ToolType.PolygonT, k);
                diagram.ToolIndex = k;
                if (diagram.GetPanelGraphic() != null)
                {
                    diagram.ReplacePanel(k);
                }
            }
        }

        /// <summary>
        /// `ToolIndex` is set before the defaults here. `updateDefaultAnkerLage` does not read it,
        /// so the order has no effect on the result.
        /// </summary>
        private void UPanel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var gallery = sender as RadGallery;
            if (gallery.SelectedItem != null)
            {
                diagram.Tool = ToolType.PolygonU;
                int k = int.Parse((gallery.SelectedItem as RadGalleryItem).Tag.ToString());
                diagram.ToolIndex = k;
                updateDefaultAnkerLage(ToolType.PolygonU, k);
                if (diagram.GetPanelGraphic() != null)
                {
                    diagram.ReplacePanel(k);
                }
            }
        }

        /// <summary>
        /// Clicking the main part of the split button picks variant 0 directly. Setting the gallery
        /// index to 0 then raises `LPanel_SelectionChanged` for the item at index 0, but only when
        /// the selection actually changes.
        /// </summary>
        private void LPanel_Click(object sender, RoutedEventArgs e)
        {
            diagram.Tool = ToolType.PolygonL;
            updateDefaultAnkerLage(ToolType.PolygonL, 0);
            diagram.ToolIndex = 0;
            if (diagram.GetPanelGraphic() != null)
            {
                diagram.ReplacePanel(0);
            }
            LGallery.SelectedIndex = 0;
        }

        /// <summary>
        /// Same as the L click, for the T shape and the T gallery.
        /// </summary>
        private void TPanel_Click(object sender, RoutedEventArgs e)
        {
            diagram.Tool = ToolType.PolygonT;
            updateDefaultAnkerLage(ToolType.PolygonT, 0);
            diagram.ToolIndex = 0;
            if (diagram.GetPanelGraphic() != null)
            {
                diagram.ReplacePanel(0);
            }
            TGallery.SelectedIndex = 0;
        }

        /// <summary>
        /// Same as the L click, for the U shape and the U gallery.
        /// </summary>
        private void UPanel_Click(object sender, RoutedEventArgs e)
        {
            diagram.Tool = ToolType.PolygonU;
            updateDefaultAnkerLage(ToolType.PolygonU, 0);
            diagram.ToolIndex = 0;
            if (diagram.GetPanelGraphic() != null)
            {
                diagram.ReplacePanel(0);
            }
            UGallery.SelectedIndex = 0;
        }
        #endregion

        #region Canvas-Zoom
        /// <summary>
        /// Resets the zoom to a scale of 1.
        /// </summary>
        private void Zoom1_Click(object sender, RoutedEventArgs e)
        {
            if (diagram != null)
            {
                diagram.ZoomAuto(1);
            }
        }

        /// <summary>
        /// Chooses the largest scale at which the drawn bounds, extended to include the origin, fit
        /// the scroll viewer's viewport. Example: a viewport of 800 × 600 and bounds of 1000 × 400
        /// give min(600/400, 800/1000) = 0.8. The result is rounded to two decimals. The canvas is
        /// expected to sit directly inside a `ScrollViewer`.
        /// </summary>
        private void ZoomFit_Click(object sender, RoutedEventArgs e)
        {
            if (diagram != null)
            {
                //获取滚动浏览器的大小作为控件的大小
                ScrollViewer scrollViewer = (ScrollViewer)diagram.Parent;
                if (scrollViewer != null)
                {
                    double h = scrollViewer.ViewportHeight;
                    double w = scrollViewer.ViewportWidth;
                    //获取画布的可见绑定矩形
                    var rect = diagram.GetGraphicsBounding(1);
                    //将画面滚轴的初始坐标点也融合到可见矩形内
                    rect.Union(new Point(0, 0));
                    //确保指定的缩放率能确保所有图形缩放后均显示出来
                    var scale = Math.Min(h / rect.Height, w / rect.Width);

                    diagram.ZoomAuto(Math.Round(scale, 2));
                }
            }
        }

        /// <summary>
        /// Zooms in by 0.1 from the current scale. No bound is applied here.
        /// </summary>
        private void ZoomIn_Click(object sender, RoutedEventArgs e)
        {
            if (diagram != null)
            {
                double c = diagram.ActualScale;
                diagram.ZoomAuto(c + 0.1);
            }
        }

        /// <summary>
        /// Zooms out by 0.1 from the current scale. No lower bound is applied here, so 0.1 becomes
        /// 0.0 before it reaches `ZoomAuto`.
        /// </summary>
        private void ZoomOut_Click(object sender, RoutedEventArgs e)
        {
            if (diagram != null)
            {
                double c = diagram.ActualScale;
                diagram.ZoomAuto(c - 0.1);
            }
        }
        #endregion

        #region Canvas-Language
        /// <summary>
        /// The selected flag's `Tag` is a culture name, and the `CultureInfo` constructor throws on
        /// a name it does not know. The culture change runs only if its command allows it, but the
        /// flag index is stored in either case.
        /// </summary>
        private void Flag_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var gallery = sender as RadGallery;
            if (gallery.SelectedItem != null)
            {
                System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo((gallery.SelectedItem as RadGalleryItem).Tag.ToString());
                if (Commands.CommandProvider.cmdCultureChange.CanExecute(culture)) Commands.CommandProvider.cmdCultureChange.Execute(culture);
                this.ViewModel.SelectedFlagIndex = gallery.SelectedIndex;
            }
        }

        /// <summary>
        /// Reads the index from the view model, so the combo box binding must already have written
        /// `SelectedCountryIndex`. An index of -1 would throw on the list access.
        /// </summary>
        private void ComboBox_LanguageSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Commands.CommandProvider.cmdCultureChange.CanExecute(this.ViewModel.Countries[this.ViewModel.SelectedCountryIndex].CultureInfo)) Commands.CommandProvider.cmdCultureChange.Execute(this.ViewModel.Countries[this.ViewModel.SelectedCountryIndex].CultureInfo);
        }

        /// <summary>
        /// The gallery items are `Country` objects. The stored index is the item's position in
        /// `Countries`, or -1 if the item is not in that list.
        /// </summary>
        private void LanguageSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var gallery = sender as RadGallery;
            if (gallery.SelectedItem != null)
            {
                if (Commands.CommandProvider.cmdCultureChange.CanExecute((gallery.SelectedItem as Country).CultureInfo)) Commands.CommandProvider.cmdCultureChange.Execute((gallery.SelectedItem as Country).CultureInfo);
                this.ViewModel.SelectedCountryIndex = this.ViewModel.Countries.IndexOf(gallery.SelectedItem as Country);
            }
        }
        #endregion
        #endregion

        #region Others
        /// <summary>
        /// Opens the FEM output viewer for the current temporary project.
        /// </summary>
        private void Z88O_Click(object sender, RoutedEventArgs e)
        {
            RibbonPageViewModel viewModel = this.DataContext as RibbonPageViewModel;

            ShowNet();
        }
        /// <summary>
        /// All paths are built from the folder of the running assembly plus the `FPAFEM` subfolder.
        /// The viewer gets the input file of the first temporary project as its argument and that
        /// project folder as its working directory. If the input file is missing, a message is
        /// shown and nothing is started. A start failure is caught and ends without any message.
        /// Disposing the `Process` object only releases the handle; the viewer keeps running.
        /// </summary>
        private void ShowNet()
        {
            string path = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            path += "\\FPAFEM\\";

            System.Diagnostics.ProcessStartInfo start = new System.Diagnostics.ProcessStartInfo();
            start.CreateNoWindow = true;
            string appName = path + "z88O.exe";
            start.FileName = appName;
            start.Arguments = path + @"OBDETIAProject\tempPrj\1\z88i1.txt";
            start.WorkingDirectory = path + @"OBDETIAProject\tempPrj\1";

            if (!File.Exists(start.Arguments))
            {
                MessageBox.Show("No FEM-files found !");
            }
            else
            {
                try
                {
                    using (System.Diagnostics.Process proc = System.Diagnostics.Process.Start(start)
                           )
                    {
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion

        #region DrawingCanvas
        /// <summary>
        /// The button's `Tag` must name a `ToolType` member, or `Enum.Parse` throws. The event is
        /// marked handled in the preview phase, so the toggle does not flip itself. Its checked
        /// state then comes only from the `Tool` binding. When a panel already exists, choosing
        /// `Ring` deletes all graphics, and choosing `PolygonR` resets the defaults and replaces
        /// the panel with the rectangle.
        /// </summary>
        private void ToolButton_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (diagram == null) getDiagram();
            ToolType tool = diagram.Tool;
            diagram.Tool = (ToolType)Enum.Parse(typeof(ToolType), ((ContentControl)sender).Tag.ToString());

            if (diagram.GetPanelGraphic() != null)
            {
                if (diagram.Tool == ToolType.Ring)
                {
                    diagram.DeleteAll();
                }
                else if (diagram.Tool == ToolType.PolygonR)
                {
                    updateDefaultAnkerLage(ToolType.PolygonR, 0);
                    diagram.ReplacePanel(0);
                }
            }
            e.Handled = true;
        }
        /// <summary>
        /// Only the five plain tool toggles share the preview handler. The L, T and U split buttons
        /// go through their own click and gallery handlers.
        /// </summary>
        private void SubscribeToEvents()
        {
            // Tool buttons
            buttonToolPointer.PreviewMouseDown += this.ToolButton_PreviewMouseDown;
            buttonToolRectangle.PreviewMouseDown += this.ToolButton_PreviewMouseDown;
            buttonToolPolygon.PreviewMouseDown += this.ToolButton_PreviewMouseDown;
            buttonToolOpenRect.PreviewMouseDown += this.ToolButton_PreviewMouseDown;
            buttonToolStrentheningRect.PreviewMouseDown += this.ToolButton_PreviewMouseDown;
        }
        /// <summary>
        /// Locates the canvas and applies the rectangle defaults, so the anchor and bolt points are
        /// set before the first drawing.
        /// </summary>
        private void InitializeDrawingCanvas()
        {
            if (diagram == null) getDiagram();
            updateDefaultAnkerLage(ToolType.PolygonR, 0);
        }

        /// <summary>
        /// Reads true while no canvas is found. Setting the value while no canvas is found does
        /// nothing.
        /// </summary>
        public bool IsSnapEnabled
        {
            get
            {
                if (diagram == null) getDiagram();
                return diagram != null ? diagram.IsSnapEnabled : true;
            }
            set
            {
                if (diagram == null) getDiagram();
                if (diagram != null) diagram.IsSnapEnabled = value;
            }
        }

        /// <summary>
        /// Unlike `IsSnapEnabled`, this and `CanRedo` do not call `getDiagram`, so they need the
        /// canvas to be found already.
        /// </summary>
        public bool CanUndo
        {
            get 
            {
               return (diagram.CanUndo);
            }
        }

        public bool CanRedo
        {
            get
            {
                return (diagram.CanRedo);
            }
        }
        #endregion

        #region RibbonTab PlugIn

        /// <summary>
        /// Builds the plugin tab once, then gives the five position buttons the current position
        /// and re-evaluates their commands. Clearing `isStart` last keeps a repeated `Loaded` from
        /// adding the plugin buttons again.
        /// </summary>
        private void RibbonPage_Loaded(object sender, RoutedEventArgs e)
        {
            ShowPlugInTab();
            RibbonPageViewModel viewModel = this.DataContext as RibbonPageViewModel;
            //refresh buttons in Ribbon Tab Result
            refreshButtonCommand(btApply, viewModel.Position);
            refreshButtonCommand(btCalculate, viewModel.Position);
            refreshButtonCommand(RibCalculate, viewModel.Position);
            refreshButtonCommand(MergedReportButton, viewModel.Position);
            refreshButtonCommand(DTKatalogButton, viewModel.Position);
            isStart = false;
        }

        /// <summary>
        /// Only runs while plugins are registered and the page has not loaded before. The list is
        /// walked from the end, so for plugins A, B, C the buttons appear as C, B, A. Each button's
        /// `Tag` holds its list index for the click handler. The plugin with the plus name gets the
        /// prepared toggle instead of a new button. Each plugin image must be a
        /// `System.Drawing.Bitmap` for the cast.
        /// </summary>
        private void ShowPlugInTab()
        {
            IPlugInService plugInService = ApplicationServices.getService<IPlugInService>();
            if (plugInService != null)
                if (plugInService.List.Count > 0 && isStart)
                {
                    PluginTab.Visibility = Visibility.Visible;

                    for (int i = plugInService.List.Count - 1; i >= 0; i--)
                    {
                        string typeName = plugInService.List[i].GetType().FullName;
                        string pluginName = plugInService.List[i].Name;

                        if (pluginName == "OBDETIA-Plus")
                        {
                            PlusGroup.Visibility = Visibility.Visible;
                            PlusVerButton.Tag = i.ToString();
                            PlusVerButton.Visibility = Visibility.Visible;
                            PlusVerButton.Checked += plusBt_Checked;
                            PlusVerButton.Unchecked += plusBt_Unchecked;

                            continue;
                        }

                        RadRibbonButton radbtn = new RadRibbonButton();
                        radbtn.Name = plugInService.List[i].Name;
                        radbtn.Text = plugInService.List[i].Name;
                        radbtn.Tag = i.ToString();
                        radbtn.Size = Telerik.Windows.Controls.RibbonView.ButtonSize.Large;
                        radbtn.LargeImage = loadBitmap((System.Drawing.Bitmap)plugInService.List[i].Image);
                        radbtn.Click += plugInBt_Click;

                        DebugGrp.Items.Add(radbtn);
                    }
                }
        }

        /// <summary>
        /// Looks the plugin up again at click time by the index stored in `Tag`, so that index must
        /// still match the service's list.
        /// </summary>
        private void plugInBt_Click(object sender, RoutedEventArgs e)
        {
            RadRibbonButton bt = sender as RadRibbonButton;

            int k;
            if (int.TryParse(bt.Tag.ToString(), out k))
            {
                IPlugInService plugInService = ApplicationServices.getService<IPlugInService>();
                if (plugInService != null)
                {
                    plugInService.List[k].PlugIn.Activate(ApplicationServices.getService<IApplicationService>());
                }
            }
        }

        /// <summary>
        /// While the plus feature is locked, checking the toggle activates the plugin, for example
        /// to unlock it. Once it is unlocked, checking only enables the feature. The toggle is then
        /// set to `Enabled`. If activation left the feature disabled, the button unchecks itself,
        /// which raises `plusBt_Unchecked` and sets `Enabled` to false.
        /// </summary>
        private void plusBt_Checked(object sender, RoutedEventArgs e)
        {
            RadRibbonToggleButton bt = sender as RadRibbonToggleButton;

            if (!plusService.IsUnlock)
            {
                int k;
                if (int.TryParse(bt.Tag.ToString(), out k))
                {
                    IPlugInService plugInService = ApplicationServices.getService<IPlugInService>();
                    if (plugInService != null)
                    {
                        plugInService.List[k].PlugIn.Activate(ApplicationServices.getService<IApplicationService>());
                    }
                }
            }
            else
                plusService.Enabled = true;

            bt.IsChecked = plusService.Enabled;
        }

        /// <summary>
        /// Unchecking always switches the feature off, whether or not it was unlocked.
        /// </summary>
        private void plusBt_Unchecked(object sender, RoutedEventArgs e)
        {
            plusService.Enabled = false;
        }

        /// <summary>
        /// Wraps the converted bitmap in a new WPF `Image` element.
        /// </summary>
        public static Image getImage(System.Drawing.Bitmap source)
        {
            Image image = new Image();
            image.Source = loadBitmap(source);
            return image;
        }

        /// <summary>
        /// Converts a GDI+ bitmap to a WPF `BitmapSource` through a GDI bitmap handle created by
        /// `GetHbitmap`. It uses the whole image, no palette and default options.
        /// </summary>
        public static BitmapSource loadBitmap(System.Drawing.Bitmap source)
        {
            return System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                          source.GetHbitmap(),
                          IntPtr.Zero,
                          Int32Rect.Empty,
                          BitmapSizeOptions.FromEmptyOptions());
        }

        #endregion

        #region online service
        /// <summary>
        /// Builds the registration object from the fixed identifiers and shows the registration
        /// window as a modal dialog.
        /// </summary>
        private void RadRibbonBackstageItem_RegisterClick(object sender, RoutedEventArgs e)
        {
            IHDSoftReg sr = SRFactory.SoftReg("<product-id>", "<vendor-key>");
            SellaVia.SoftReg.Auto.RegistrationWindow wnd = new SellaVia.SoftReg.Auto.RegistrationWindow(sr, false, false, true, false, "");
            wnd.ShowDialog();
        }

        /// <summary>
        /// Shows the waiting indicator during the update search. When the search completes, the
        /// handler waits 1500 ms on the thread that raises the event and then hides the indicator.
        /// </summary>
        private void RadRibbonBackstageItem_UpdateClick(object sender, RoutedEventArgs e)
        {
            SellaVia.Update.WpfDialog.BackgroundUpdateCheck background = new SellaVia.Update.WpfDialog.BackgroundUpdateCheck();

            WaitingUpdate.Visibility = Visibility.Visible;
            background.UpdateSearchCompleted += delegate { Thread.Sleep(1500); WaitingUpdate.Visibility = Visibility.Collapsed; };
            background.Start("OBDETIA");
        }
        #endregion

        /// <summary>
        /// Runs the standard Help command with this page as the target, so a help handler higher in
        /// the element tree receives it.
        /// </summary>
        private void OBDETIA_HelpRequested(object sender, RadRoutedEventArgs e)
        {
            ApplicationCommands.Help.Execute(null, this);
        }

        #region Tab Result

        /// <summary>
        /// Runs before the button's command: the long report carries the proof details, the short
        /// one leaves them out.
        /// </summary>
        private void ReportButton_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The sender is compared by reference. Any button other than `LongReportButton` sets
            // the flag to false.
            ViewModel.ShowProofDetail = sender == LongReportButton;
        }

        /// <summary>
        /// As the bill of materials does: the edited position is written back silently first, so
        /// the report and the catalogue read it from the project.
        /// </summary>
        private void MergedReport_Click(object sender, RoutedEventArgs e)
        {
            ((Commands.PositionApplyCommand)Commands.CommandProvider.cmdApply).setSilence(true);
            // `Position` here is the same object that `refreshButtonCommand` gave these buttons as
            // their command parameter.
            Commands.CommandProvider.cmdApply.Execute(ViewModel.Position);
            ApplicationServices.getService<IMergedReportService>().Show(true);
        }

        /// <summary>
        /// Follows the same apply-then-show sequence as the merged report, but opens the detail
        /// catalogue's start dialog.
        /// </summary>
        private void DTKatalog_Click(object sender, RoutedEventArgs e)
        {
            ((Commands.PositionApplyCommand)Commands.CommandProvider.cmdApply).setSilence(true);
            Commands.CommandProvider.cmdApply.Execute(ViewModel.Position);
            ApplicationServices.getService<IDetailKatalogService>().ShowStartDialog();
        }
        #endregion

        /// <summary>
        /// The hyperlink's first inline must be a `Run`. Its text is the address handed to the mail
        /// helper.
        /// </summary>
        private void MailHyperlink_Click(object sender, RoutedEventArgs e)
        {
            SellaVia.EMail.Start(((sender as Hyperlink).Inlines.FirstInline as Run).Text);
        }

        /// <summary>
        /// The hyperlink's first inline must be a `Run`. Its text is passed unchanged to
        /// `Process.Start`.
        /// </summary>
        private void InternetHyperlink_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(((sender as Hyperlink).Inlines.FirstInline as Run).Text);
        }
    }
}
