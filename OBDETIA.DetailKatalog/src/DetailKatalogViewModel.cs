namespace OBDETIA.DetailKatalog
{
    /// <summary>
    /// The detail-catalogue window's view model: the project's positions to choose from, ticked
    /// when ready, as for the merged report (PlusWidth, ProjectLabel, GetPosToUse, PostionsToUse).
    /// </summary>
    public class DetailKatalogViewModel : OBDETIA.MergedReport.MergedReportViewModel
    {
    }
}
