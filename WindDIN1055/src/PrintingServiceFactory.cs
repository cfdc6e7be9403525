/*
 * PrintingServiceFactory returns a new PrintingService when asked for IPrinting, and null for any
 * other type. print turns a WindOnVerticalWall into fixed German text lines: the title, the inputs
 * in metres and square metres, then cpe, qz and their product we. It then draws these lines one
 * below the other in a monospaced font on a single page of the default printer.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using SellaVia.Measurement;
using WindDIN1055.Contract;
using WindDIN1055_4_2005_03;

namespace WindDIN1055
{
    /// <summary>
    /// The service provider that the appSettings IPrintingServiceFactory.Assembly ("WindDIN1055") and
    /// IPrintingServiceFactory.Class ("WindDIN1055.PrintingServiceFactory") name. It offers IPrinting.
    /// </summary>
    public class PrintingServiceFactory : IServiceProvider
    {
        public object GetService(Type serviceType)
        {
            // Each request creates a new instance, and the instances share no state.
            return serviceType == typeof(IPrinting) ? new PrintingService() : null;
        }
    }

    /// <summary>
    /// Prints one page with the inputs and results of a WindOnVerticalWall on the default printer
    /// (System.Drawing printing, no WPF).
    /// </summary>
    public class PrintingService : IPrinting
    {
        public void print(WindOnVerticalWall wind)
        {
            string[] lines = GetLines(wind);
            using (PrintDocument document = new PrintDocument())
            using (Font font = new Font(FontFamily.GenericMonospace, 10))
            {
                // The title line also names the print job.
                document.DocumentName = lines[0];
                document.PrintPage += (sender, e) =>
                {
                    // Drawing starts at the top margin, and each line moves down by the font
                    // height. HasMorePages is never set, so only one page is printed, and lines
                    // past the bottom margin are not continued.
                    float y = e.MarginBounds.Top;
                    foreach (string line in lines)
                    {
                        e.Graphics.DrawString(line, font, Brushes.Black, e.MarginBounds.Left, y);
                        y += font.GetHeight(e.Graphics);
                    }
                };
                // Print runs the page handler before it returns, so the font and the lines are
                // still available while the page is drawn.
                document.Print();
            }
        }

        /// <summary>
        /// The printed text: the inputs, then cpe, q and we at the building height.
        /// </summary>
        private static string[] GetLines(WindOnVerticalWall wind)
        {
            // The numbers use the current culture's decimal separator, while the labels are always
            // German.
            CultureInfo c = CultureInfo.CurrentCulture;
            // qz is read in kN/m², so qz and we print in that unit whatever unit the wind object
            // uses.
            double q = wind.get_qz(Distributedload.kN_m2);
            double cpe = wind.cpe;
            return new[]
            {
                "Windlast auf vertikale Wände (DIN 1055-4:2005-03)",
                "",
                string.Format(c, "Windzone            {0}", (int)wind.WindZone + 1),
                string.Format(c, "Geländekategorie    {0}", wind.GeneralRuleGroundCategory),
                string.Format(c, "Wandbereich         {0}", wind.WallRegion),
                string.Format(c, "h                   {0:0.00} m", wind.get_h(Linear.m)),
                string.Format(c, "b                   {0:0.00} m", wind.get_b(Linear.m)),
                string.Format(c, "d                   {0:0.00} m", wind.get_d(Linear.m)),
                string.Format(c, "A                   {0:0.00} m²", wind.get_A(Surface.m2)),
                string.Format(c, "h/d                 {0:0.###}", wind.get_h(Linear.m) / wind.get_d(Linear.m)),
                "",
                string.Format(c, "cpe                 {0:0.#####}", cpe),
                string.Format(c, "qz                  {0:0.###} kN/m²", q),
                string.Format(c, "we                  {0:0.###} kN/m²", cpe * q),
            };
        }
    }
}
