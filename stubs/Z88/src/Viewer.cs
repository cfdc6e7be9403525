// Stand-in for Z88 V14's viewer z88O.exe (see Program.cs), which the ribbon's Z88O button starts in the project
// folder of the last FEM run: it hands that run's V13 files (the subfolder v13: z88i1.txt, z88i2.txt, z88i5.txt,
// z88o2.txt, z88o5.txt, z88o8.txt, z88.dyn) on to Debian's Z88 13 plotter z88o and ends when z88o is closed;
// z88o's log goes to z88o.log.
using System.IO;
using System.Text;

namespace Z88Stub
{
    internal static class Viewer
    {
        public static int Run(string work)
        {
            StringBuilder log = new StringBuilder();
            string folder = Path.Combine(work, "v13");
            // z88o reads its fonts, colours and window sizes from z88.fcd in its folder, where Debian's z88 puts it.
            if (!File.Exists(Path.Combine(folder, "z88.fcd")))
                File.Copy("/usr/share/z88/z88.fcd", Path.Combine(folder, "z88.fcd"));
            bool ok = V13.Run(folder, "z88o", "", log);
            File.WriteAllText(Path.Combine(work, "z88o.log"), log.ToString());
            return ok ? 0 : 1;
        }
    }
}
