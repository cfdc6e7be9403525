/*
 * Draws dimension annotations into a DrawingContext: a horizontal one and a vertical one, each
 * made of a thin line running 5 units past both ends, end ticks with dot markers, and a numeric or
 * caller-supplied label. Both use the class's handleBrush3, HandleSize as the font size,
 * pixelperdip and the default font family from settings. The vertical label is drawn under a
 * pushed rotate-and-translate transform that is popped before returning, so the caller's context
 * is left as it was.
 */
using System;
using System.Windows.Media;
using System.Windows;

namespace DrawToolsLib
{
    public abstract partial class GraphicsBase : DrawingVisual
    {
        // Функция вывода размера размеченного объекта 
        // 12/06/2019 add params
        public virtual void DrawXDimension(DrawingContext drawingContext, Point dimPt, double dStart, double dEnd, double dLocate, int xDir, string dimtext = "")
        {
            // Spans shorter than 0.05 draw nothing at all, not even the line.
            if (Math.Abs(dEnd - dStart) < 0.05) return;

            double dl = 5d;
            // Integer division reduces xDir to its sign, so ±2 and ±3 give the same 5 and 15 tick
            // lengths as ±1, and xDir must not be zero. With a positive xDir each tick runs 5
            // above the line and 15 below it, since WPF y grows downward.
            double px0 = 5 * xDir / Math.Abs(xDir);
            double px1 = 15 * xDir / Math.Abs(xDir);
            double rectd = 1.5d;
            double handleSizedim = HandleSize;

            Typeface tf = new Typeface(new FontFamily(Properties.Settings.Default.DefaultFontFamily), FontStyles.Normal,
                FontWeights.Normal, FontStretches.Normal);

            //// Размерная линия
            drawingContext.DrawLine(new System.Windows.Media.Pen(handleBrush3, 0.5), new Point(dStart - dl, dLocate), new Point(dEnd + dl, dLocate));

            drawingContext.DrawLine(new System.Windows.Media.Pen(handleBrush3, 0.5), new Point(dStart, dLocate - px0), new Point(dStart, dLocate + px1));
            drawingContext.DrawEllipse(handleBrush3, new System.Windows.Media.Pen(handleBrush3, 0.5), new Point(dStart, dLocate), rectd, rectd);

            drawingContext.DrawLine(new System.Windows.Media.Pen(handleBrush3, 0.5), new Point(dEnd, dLocate - px0), new Point(dEnd, dLocate + px1));
            drawingContext.DrawEllipse(handleBrush3, new System.Windows.Media.Pen(handleBrush3, 0.5), new Point(dEnd, dLocate), rectd, rectd);

            double d = Math.Abs(dEnd - dStart);
            string sd = d.ToString("F1");
            // A fraction that rounds to zero tenths drops the decimal: 12.04 gives "12" and 12.3
            // gives "12.3", but 12.96 gives "13.0" because Round gives 13.0 while Floor gives 12.
            if (Math.Round(d, 1) - Math.Floor(d) < 0.1) sd = d.ToString("F0");
            if (dimtext != "") sd = dimtext;

            FormattedText ft = new FormattedText(sd, System.Globalization.CultureInfo.InvariantCulture,
                FlowDirection.LeftToRight, tf, handleSizedim, handleBrush3, pixelperdip);
            var wd = ft.Width + 2;
            // By default the label is centred on the midpoint, and its box's bottom edge sits on
            // the dimension line.
            var rect = new Rect((dStart + dEnd) / 2.0 - wd / 2.0, dLocate - (handleSizedim + 2), wd + 2, handleSizedim + 2);
            // 12/06/2019
            if (xDir == +2 || xDir == -2)
            {
                // For ±2 the box ends exactly at dStart, so the label sits to the left of the
                // start.
                rect = new Rect(dStart - wd - 2.0, dLocate - (handleSizedim + 2), wd + 2, handleSizedim + 2);
            }
            else if (xDir == +3 || xDir == -3)
            {
                // For ±3 the label starts 2 units to the right of dEnd.
                rect = new Rect(dEnd + 2.0, dLocate - (handleSizedim + 2), wd + 2, handleSizedim + 2);
            }
            drawingContext.DrawText(ft, new System.Windows.Point(rect.Left, rect.Top));
        }

        // 12/06/2019
        public virtual void DrawYDimension(DrawingContext drawingContext, Point dimPt, double dStart, double dEnd, double dLocate, int yDir, string dimtext = "")
        {
            if (Math.Abs(dEnd - dStart) < 0.05) return;

            double d = 5d;
            // Here yDir is not reduced to its sign, so its magnitude scales the ticks; yDir = 1
            // gives ticks reaching 15 left and 5 right of the line.
            double px0 = 5 * yDir;
            double px1 = 15 * yDir;
            // vertical
            double rectd = 1.5;
            double handleSizedim = HandleSize;

            Typeface tf = new Typeface(new FontFamily(Properties.Settings.Default.DefaultFontFamily),
                FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);

            //// Размерная линия
            drawingContext.DrawLine(new System.Windows.Media.Pen(handleBrush3, 0.5), new System.Windows.Point(dLocate, dStart - d), new System.Windows.Point(dLocate, dEnd + d));

            drawingContext.DrawLine(new System.Windows.Media.Pen(handleBrush3, 0.5), new System.Windows.Point(dLocate - px1, dStart), new System.Windows.Point(dLocate + px0, dStart));
            drawingContext.DrawEllipse(handleBrush3, new System.Windows.Media.Pen(handleBrush3, 0.5), new System.Windows.Point(dLocate, dStart), rectd, rectd);

            drawingContext.DrawLine(new System.Windows.Media.Pen(handleBrush3, 0.5), new Point(dLocate - px1, dEnd), new Point(dLocate + px0, dEnd));
            drawingContext.DrawEllipse(handleBrush3, new System.Windows.Media.Pen(handleBrush3, 0.5), new Point(dLocate, dEnd), rectd, rectd);

            // vertical end
            d = Math.Abs(dEnd - dStart);
            string sd = d.ToString("F1");
            if (Math.Round(d, 1) - Math.Floor(d) < 0.1) sd = d.ToString("F0");
            if (dimtext != "") sd = dimtext;

            FormattedText ft = new FormattedText(sd, System.Globalization.CultureInfo.InvariantCulture, FlowDirection.LeftToRight, tf, handleSizedim, handleBrush3, pixelperdip);

            var wd = ft.Width + 2;
            // Before the transform, the box is centred horizontally on dimPt.X and vertically on
            // the span's midpoint.
            var rect = new Rect(dimPt.X - (wd / 2.0), (dStart + dEnd) / 2.0 - (handleSizedim / 2.0 + 1.0), wd + 2, handleSizedim + 2);
            // vertical
            RotateTransform mTranslateRotate = new RotateTransform(-90, dimPt.X, (dStart + dEnd) / 2.0);
            // This shifts the rotated label from dimPt.X to beside the line: with dimPt.X = 100,
            // dLocate = 80, HandleSize = 10 and yDir = -1, the shift is (20 + 5 + 1) * -1 = -26,
            // centring the text near x = 74, just left of the line at 80.
            TranslateTransform mTranslate
                = new TranslateTransform((Math.Abs(dLocate - dimPt.X) + handleSizedim / 2.0 + 1.0) * yDir, 0);
            // vertical end
            TransformGroup transformGroup = new TransformGroup();
            // vertical
            transformGroup.Children.Add(mTranslateRotate);
            // Children apply in order, so the rotation happens first and the translation then acts
            // along the unrotated x axis.
            transformGroup.Children.Add(mTranslate);
            // vertical end
            drawingContext.PushTransform(transformGroup);

            drawingContext.DrawText(ft, new System.Windows.Point(rect.Left, rect.Top));

            // Pop pairs with the PushTransform above; without it, later drawing on this context
            // would stay rotated.
            drawingContext.Pop();
        }
    }
}
