// Stand-in for the Z88 V14 programs that SellaVia.Z88's Z88Calculation starts (z88n.exe, z88r.exe,
// z88thermo.exe) and for the viewer z88O.exe (Viewer.cs), which no registry serves. It hands the work on to
// Debian's Z88 13 programs (package z88: z88n, z88f or z88i1 and z88i2, z88d, z88e), translating the V14
// files in the working folder into V13 inputs in the subfolder v13 and the V13 outputs back. What it does depends on the name it
// was started under.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Z88Stub
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string work = Directory.GetCurrentDirectory();
            string name = Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location).ToLowerInvariant();
            string log = Path.Combine(work, name == "z88n" ? "z88n.log" : name == "z88thermo" ? "z88th.log" : name == "z88o" ? "z88o.log" : "z88r.log");
            try
            {
                if (name == "z88n")
                    return Mesher.Run(work);
                if (name == "z88o")
                    return Viewer.Run(work);
                if (name == "z88thermo")
                {
                    // Debian's Z88 13 has no thermal solver: nothing to hand on to.
                    File.WriteAllText(log, "### z88thermo: no thermal solver in Debian's z88 13 (z88f/z88d/z88e solve linear statics only); nothing computed ###\n");
                    return 1;
                }
                return Solver.Run(work, args.Any(a => a.ToLowerInvariant() == "-t"),
                    args.Select(a => a.ToLowerInvariant()).FirstOrDefault(a => a == "-siccg" || a == "-sorcg"));
            }
            catch (Exception ex)
            {
                // A file this stand-in cannot translate: the caller reads the ### line as the run's failure.
                File.AppendAllText(log, string.Format("### {0}: {1} ###\n", name, ex.Message));
                return 1;
            }
        }
    }

    /// <summary>Shared steps: the V13 folder, starting Debian's programs, reading the files.</summary>
    internal static class V13
    {
        /// <summary>The subfolder where Debian's programs run, with a z88.dyn (the project's, else the one beside this program).</summary>
        public static string Folder(string work)
        {
            string folder = Path.Combine(work, "v13");
            Directory.CreateDirectory(folder);
            string dyn = Find(work, "z88.dyn") ?? Find(AppDomain.CurrentDomain.BaseDirectory, "z88.dyn");
            if (dyn != null)
                File.Copy(dyn, Path.Combine(folder, "z88.dyn"), true);
            return folder;
        }

        /// <summary>
        /// Runs one of Debian's programs in folder and appends its log (z88x.log) to log; a failure adds a
        /// ### line with its exit code. Returns true when the program ended with 0.
        /// </summary>
        public static bool Run(string folder, string program, string arguments, StringBuilder log)
        {
            string logFile = Path.Combine(folder, program + ".log");
            if (File.Exists(logFile))
                File.Delete(logFile);
            int code;
            try
            {
                ProcessStartInfo psi = new ProcessStartInfo(program, arguments)
                {
                    WorkingDirectory = folder, UseShellExecute = false, RedirectStandardOutput = true, CreateNoWindow = true
                };
                using (Process p = Process.Start(psi))
                {
                    p.StandardOutput.ReadToEnd();   // screen output only
                    p.WaitForExit();
                    code = p.ExitCode;
                }
            }
            catch (Exception ex)
            {
                log.AppendLine(string.Format("### cannot start {0} (Debian package z88): {1} ###", program, ex.Message));
                return false;
            }
            string text = File.Exists(logFile) ? File.ReadAllText(logFile) : "";
            log.Append(text);
            if (code != 0)
            {
                // Its own line, where the caller looks for ###: a program that crashed leaves its log mid-line.
                if (!text.EndsWith("\n"))
                    log.AppendLine();
                log.AppendLine(string.Format("### {0} {1} ended with code {2} ###", program, arguments, code));
            }
            return code == 0;
        }

        /// <summary>The file named name in dir, whatever the case of its name (Z88 and its callers differ in case); null if none.</summary>
        public static string Find(string dir, string name)
        {
            string path = Path.Combine(dir, name);
            if (File.Exists(path))
                return path;
            return Directory.Exists(dir)
                ? Directory.GetFiles(dir).FirstOrDefault(f => string.Equals(Path.GetFileName(f), name, StringComparison.OrdinalIgnoreCase))
                : null;
        }

        public static string[] Tokens(string line)
        {
            return line.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>A number as Z88 writes it; a decimal comma (a file written under a German culture) is read as a point.</summary>
        public static double Num(string s)
        {
            return double.Parse(s.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        public static string Str(double d)
        {
            return d.ToString("R", CultureInfo.InvariantCulture);
        }
    }
}
