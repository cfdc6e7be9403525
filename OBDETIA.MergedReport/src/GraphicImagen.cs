using System;
using System.Windows;
using System.Windows.Threading;
using System.Printing;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Documents;
using System.Windows.Media;
using System.Collections.Generic;
using System.Windows.Media.Effects;
using DrawToolsLib;
using SellaVia.Data;
using OBDETIA.Contracts;
using OBDETIA.Services;
using System.Text;

namespace OBDETIA.MergedReport
{
    /// <summary>
    /// As a DispatcherObject, Dispatcher is the thread that created this instance, and the drawing
    /// work is marshalled to it.
    /// </summary>
    public class GraphicImagen : DispatcherObject
    {
        private IPosition pos2draw;
        private List <string> labellist ;
        /// <summary>
        /// The element plan is exported unless ShowElementPlan is set to false.
        /// </summary>
        private bool showelementplan = true;
        /// <summary>
        /// initializes a new instance of the GraphicImagen class.
        /// </summary>
        public GraphicImagen()
        {

        }

        /// <summary>
        /// initializes a new instance of the GraphicImagen class using specified argument
        /// </summary>
        /// <param name="pos">the specified position</param>
        public GraphicImagen(IPosition pos)
        {
            Pos2draw = pos;
        }

        /// <summary>
        /// create an instance of the DrawingCanvas
        /// set neccessary properties of the DrawingCanvas and call the function to export the canvas into the geometry data object
        /// </summary> 
        public void CreateGraphicImageInBackground()
        {
            try
            {
               
                // With no position, nothing is drawn and Geometry stays unchanged.
                if (Pos2draw == null) return;
                // Every length below is indexed by the same MainLinearUnit, so all canvas values
                // share one unit.
                IMeasurementService MeasurementService = ApplicationServices.getService<IMeasurementService>();
                    //create new drawing canvas
                    this.Dispatcher.Invoke(new Action(() =>
                        {
                            // This delegate runs synchronously on the creating thread. The method
                            // returns only after the export fields are written.
                            DrawingCanvas canvas2export = new DrawingCanvas();
                            StringBuilder pos2Str = new StringBuilder();
                            // Wrapping the position values in one OBDETIA_CALCULATION element keeps
                            // the string a single XML document with one root.
                            pos2Str.Append("<OBDETIA_CALCULATION>");
                            pos2Str.Append(Pos2draw.GetXMLValues());
                            pos2Str.Append("</OBDETIA_CALCULATION>");
                            canvas2export.PositionStr = pos2Str.ToString();
                            //set properties of the drawcanvas to pos properties
                            canvas2export.SlabWidth = pos2draw.Geometry.sb_l[MeasurementService.MainLinearUnit];
                            canvas2export.SlabHeight = pos2draw.Geometry.sb_h[MeasurementService.MainLinearUnit];
                            canvas2export.SlabThick = pos2draw.Geometry.sb_f[MeasurementService.MainLinearUnit];
                            canvas2export.Cavity = pos2draw.Geometry.sb_b[MeasurementService.MainLinearUnit];
                            //anchors heights
                            canvas2export.Hx1 = pos2draw.FPAnchorL.hx[MeasurementService.MainLinearUnit];
                            canvas2export.Hx2 = pos2draw.FPAnchorR.hx[MeasurementService.MainLinearUnit];

                            //anchors
                            canvas2export.AnchorVL = pos2draw.FPAnchorL.OBDETIA_type.ToString().Substring(8);
                            canvas2export.AnchorVR = pos2draw.FPAnchorR.OBDETIA_type.ToString().Substring(8);
                            // The horizontal labels come only from the bottom spacer bolts.
                            canvas2export.AnchorHL =pos2draw.SpacerBoltBL.Kat.ToString();
                            canvas2export.AnchorHR = pos2draw.SpacerBoltBR.Kat.ToString();
                         
                            //anchors positions
                            canvas2export.PtL1 = new Point(pos2draw.FPAnchorL.x[MeasurementService.MainLinearUnit], pos2draw.FPAnchorL.y[MeasurementService.MainLinearUnit]);
                            canvas2export.PtL2 = new Point(pos2draw.SpacerBoltTL.x[MeasurementService.MainLinearUnit], pos2draw.SpacerBoltTL.y[MeasurementService.MainLinearUnit]);
                            canvas2export.PtL3 = new Point(pos2draw.SpacerBoltBL.x[MeasurementService.MainLinearUnit], pos2draw.SpacerBoltBL.y[MeasurementService.MainLinearUnit]);

                            canvas2export.PtR1 = new Point(pos2draw.FPAnchorR.x[MeasurementService.MainLinearUnit], pos2draw.FPAnchorR.y[MeasurementService.MainLinearUnit]);
                            canvas2export.PtR2 = new Point(pos2draw.SpacerBoltTR.x[MeasurementService.MainLinearUnit], pos2draw.SpacerBoltTR.y[MeasurementService.MainLinearUnit]);
                            canvas2export.PtR3 = new Point(pos2draw.SpacerBoltBR.x[MeasurementService.MainLinearUnit], pos2draw.SpacerBoltBR.y[MeasurementService.MainLinearUnit]);

                            canvas2export.TotalGravityPt = new Point(pos2draw.Geometry.gravityX[MeasurementService.MainLinearUnit],
                                pos2draw.Geometry.gravityY[MeasurementService.MainLinearUnit]);

                            canvas2export.LoadFromString(pos2draw.Graphic.GraphicString);
                            // The results are stored as strings on the position's Geometry, and
                            // nothing is returned.
                            pos2draw.Geometry.XCanvas = canvas2export.ExportCanvas().ToString();
                            // When ShowElementPlan is false, XElementPlan keeps its previous
                            // value. LabelList is passed as it stands, even when it was never set.
                            if (ShowElementPlan) pos2draw.Geometry.XElementPlan = canvas2export.ExportPlanCanvas(LabelList ).ToString();

                        }));
              
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #region Properties

        /// <summary>
        /// gets or sets a reference (IPosition) to an existing position
        /// </summary>
        public IPosition Pos2draw
        {
            get
            {
                return pos2draw;
            }
            set
            {
                pos2draw = value;
            }
        }

        /// <summary>
        /// true if the graphic to export contains an element plan
        /// </summary>
        public bool ShowElementPlan
        {
            get
            {
                return showelementplan;
            }
            set
            {
                showelementplan = value;
            }
        }

        /// <summary>
        /// list with strings for label in element plan
        /// </summary>
        public List<string> LabelList
        {
            get
            {
                return labellist;
            }
            set
            {
                labellist = value;
            }
        }

        #endregion
    }
}
