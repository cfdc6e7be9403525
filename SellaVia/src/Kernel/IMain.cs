namespace SellaVia.Kernel
{
    /// <summary>
    /// The program's start: the host creates the application object and hands it the command line.
    /// </summary>
    public interface IMain
    {
        void Main(string[] args);
    }
}
