namespace SellaVia
{
    /// <summary>
    /// The project data of a structure file: the lines of the construction project (BP) and the project number.
    /// </summary>
    public interface IStructureProject
    {
        string[] BP { get; }

        string PrNr { get; }
    }
}
