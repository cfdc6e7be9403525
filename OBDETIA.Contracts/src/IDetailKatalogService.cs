/*
 * Exposes ProgressStart and ProgressEnd events with ShowStartDialog and CancelProgress, the same
 * shape as IMergedReportService.
 */
using System;

namespace OBDETIA.Contracts
{
    public interface IDetailKatalogService : IService
    {
        event EventHandler ProgressStart;
        event EventHandler ProgressEnd;

        void ShowStartDialog();
        void CancelProgress();
    }
}
