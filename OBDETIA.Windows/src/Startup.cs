using System;

namespace OBDETIA.Windows
{
    /// <summary>
    /// The program's entry point: runs <see cref="Program.Main"/> on the STA thread WPF needs.
    /// </summary>
    internal static class Startup
    {
        [STAThread]
        private static void Main(string[] args)
        {
            new Program().Main(args);
        }
    }
}
