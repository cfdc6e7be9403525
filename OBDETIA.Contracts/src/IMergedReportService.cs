using System;

namespace OBDETIA.Contracts
{
    /// <summary>
    /// The progress events bracket report generation, and CancelProgress stops it.
    /// </summary>
    public interface IMergedReportService : IService
    {
        event EventHandler ProgressStart;
        event EventHandler ProgressEnd;

        /// <summary>
        /// Shows the merge report.
        /// </summary>
        /// <param name="withPreview">if set to <c>true</c> [with preview].</param>
        void Show(bool withPreview);
        void CancelProgress();
    }
}
