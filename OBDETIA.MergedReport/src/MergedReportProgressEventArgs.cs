/*
 * Event data holding a progress value and a position number.
 */
using System;

namespace OBDETIA.MergedReport
{
    public class MergedReportProgressEventArgs:EventArgs
    {
        public int ProgressValue { get; set; }
        public string PosNr { get; set; }
    }
}
