// Stand-in for Z88 V14's solver z88r.exe (see Program.cs): builds Debian's V13 inputs from the V14 files
// Z88Calculation writes (z88i1.txt + z88mat.txt and its material files + z88elp.txt + z88int.txt +
// z88man.txt → V13 z88i1.txt with material lines and z88i3.txt; z88i2.txt and z88i5.txt as they are),
// runs Debian's solver (-t, or -c followed by z88d and z88e), and writes the outputs back as z88O0.txt ...
// and z88r.log. -siccg and -sorcg go to Debian's iterative solver z88i1 + z88i2 (z88i2 -c or -s), every other
// choice (-choly) to z88f, Debian's direct Cholesky solver.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Z88Stub
{
    internal static class Solver
    {
        public static int Run(string work, bool testMode, string iterative)
        {
            StringBuilder log = new StringBuilder();
            bool ok = Solve(work, testMode, iterative, log);
            File.WriteAllText(Path.Combine(work, "z88r.log"), log.ToString());
            return ok ? 0 : 1;
        }

        /// <summary>The lines after the count line of a V14 range file ("from to values..."), as tokens.</summary>
        private static List<string[]> Ranges(string work, string name)
        {
            string file = V13.Find(work, name);
            return file == null ? new List<string[]>()
                : File.ReadAllLines(file).Skip(1).Select(V13.Tokens).Where(t => t.Length >= 3).ToList();
        }

        private static string[] InRange(List<string[]> ranges, int element)
        {
            return ranges.FirstOrDefault(r => int.Parse(r[0]) <= element && element <= int.Parse(r[1]));
        }

        /// <summary>The value after key in z88man.txt (e.g. "IPFLAG 1"); 0 without one.</summary>
        private static int Flag(string[] man, string key)
        {
            int i = System.Array.IndexOf(man, key);
            return i >= 0 && i + 1 < man.Length ? int.Parse(man[i + 1]) : 0;
        }

        private static bool Solve(string work, bool testMode, string iterative, StringBuilder log)
        {
            string i1 = V13.Find(work, "z88i1.txt"), i2 = V13.Find(work, "z88i2.txt"), matFile = V13.Find(work, "z88mat.txt");
            if (i1 == null || i2 == null || matFile == null)
            {
                log.AppendLine("### cannot open z88i1.txt, z88i2.txt or z88mat.txt ###");
                return false;
            }
            // V14 z88i1.txt: header "DIM NKP NE NFG KFLAG", nodes, elements (two lines each), no material lines.
            string[] lines = File.ReadAllLines(i1).Where(l => l.Trim() != "").ToArray();
            string[] head = V13.Tokens(lines[0]);
            int nkp = int.Parse(head[1]), ne = int.Parse(head[2]);
            string[] man = File.Exists(V13.Find(work, "z88man.txt") ?? "") ? V13.Tokens(File.ReadAllText(V13.Find(work, "z88man.txt"))) : new string[0];
            int ibflag = Flag(man, "IBFLAG"), ipflag = Flag(man, "IPFLAG");
            List<string[]> mats = Ranges(work, "z88mat.txt"), elp = Ranges(work, "z88elp.txt"), integ = Ranges(work, "z88int.txt");
            string[] loads5 = File.Exists(V13.Find(work, "z88i5.txt") ?? "") ? File.ReadAllLines(V13.Find(work, "z88i5.txt")) : new[] { "0" };
            List<string> surface = loads5.Skip(1).Where(l => l.Trim() != "").ToList();
            int iqflag = surface.Count > 0 ? 1 : 0;

            // One V13 material line per run of elements sharing E, nu, INTORD, QPARA (and the plate pressure):
            // "from to E nu INTORD QPARA [pressure]". The plate pressure (z88elp's 4th value) goes into the line,
            // or into z88i5.txt when that file is read (IQFLAG 1).
            Dictionary<string, string[]> materialFiles = new Dictionary<string, string[]>();
            List<string> materialLines = new List<string>();
            string last = null;
            int from = 1;
            for (int e = 1; e <= ne + 1; e++)
            {
                string key = null;
                if (e <= ne)
                {
                    string[] mat = InRange(mats, e), el = InRange(elp, e), it = InRange(integ, e);
                    if (mat == null)
                    {
                        log.AppendLine(string.Format("### element {0} has no material in z88mat.txt ###", e));
                        return false;
                    }
                    if (!materialFiles.ContainsKey(mat[2]))
                    {
                        string mf = V13.Find(work, mat[2]);
                        if (mf == null)
                        {
                            log.AppendLine(string.Format("### cannot open material file {0} ###", mat[2]));
                            return false;
                        }
                        materialFiles[mat[2]] = V13.Tokens(File.ReadAllLines(mf).First(l => l.Trim() != ""));
                    }
                    string[] emod = materialFiles[mat[2]];
                    double pressure = ipflag != 0 && el != null && el.Length > 3 ? V13.Num(el[3]) : 0;
                    if (pressure != 0 && iqflag == 1)
                        surface.Add(string.Format("{0} {1}", e, V13.Str(pressure)));
                    key = string.Format("{0} {1} {2} {3}{4}", V13.Str(V13.Num(emod[0])), V13.Str(V13.Num(emod[1])),
                        it != null ? it[2] : "2", el != null ? V13.Str(V13.Num(el[2])) : "0",
                        ipflag != 0 && iqflag == 0 ? " " + V13.Str(pressure) : "");
                }
                if (last != null && key != last)
                {
                    materialLines.Add(string.Format("{0} {1} {2}", from, e - 1, last));
                    from = e;
                }
                last = key;
            }

            string folder = V13.Folder(work);
            List<string> v13 = new List<string>();
            v13.Add(string.Format("{0} {1} {2} {3} {4} 0 {5} {6} {7}", head[0], nkp, ne, head[3], materialLines.Count, ibflag, ipflag, iqflag));
            v13.AddRange(lines.Skip(1).Take(nkp + 2 * ne));
            v13.AddRange(materialLines);
            File.WriteAllLines(Path.Combine(folder, "z88i1.txt"), v13);
            File.Copy(i2, Path.Combine(folder, "z88i2.txt"), true);
            File.WriteAllLines(Path.Combine(folder, "z88i5.txt"), new[] { surface.Count.ToString() }.Concat(surface));
            // z88i3.txt (for z88d): "INTORD KFLAG ISFLAG", the stress integration order from z88int.txt's 4th value.
            string[] first = integ.FirstOrDefault();
            File.WriteAllText(Path.Combine(folder, "z88i3.txt"), string.Format("{0} 0 {1}\n",
                first != null && first.Length > 3 ? first[3] : "0", Flag(man, "ISFLAG")));

            foreach (string old in Directory.GetFiles(folder, "z88o*.txt"))
                File.Delete(old);
            // z88i2's z88i4.txt as Debian's sample has it: at most 20000 iterations, residual limit 1e-7, SIC shift
            // 0.0001, SOR factor 1. The test run (-t) stops after z88f's or z88i1's check of the memory needs.
            File.WriteAllText(Path.Combine(folder, "z88i4.txt"), "20000 1e-7 0.0001 1. 1\n");
            bool ok = iterative == null ? V13.Run(folder, "z88f", testMode ? "-t" : "-c", log)
                : V13.Run(folder, "z88i1", "", log) && (testMode || V13.Run(folder, "z88i2", iterative == "-siccg" ? "-c" : "-s", log));
            ok = ok && (testMode || V13.Run(folder, "z88d", "-c", log) && V13.Run(folder, "z88e", "-c", log));
            for (int n = 0; n <= 8; n++)
            {
                string output = Path.Combine(folder, string.Format("z88o{0}.txt", n));
                if (!File.Exists(output))
                    continue;
                string[] text = File.ReadAllLines(output);
                File.WriteAllLines(Path.Combine(work, string.Format("z88O{0}.txt", n)), n == 4 ? NodalSums(text) : text);
            }
            return ok;
        }

        /// <summary>
        /// z88o4.txt with its nodal-sums section headed the V14 way: the line "the nodal sums for each node"
        /// (German: "Die aufsummierten Knotenkraefte je Knoten") and four lines before the first node.
        /// </summary>
        private static string[] NodalSums(string[] text)
        {
            List<string> result = new List<string>(text);
            int at = result.FindIndex(l => l.Contains("nodal sums for each node") || l.Contains("aufsummierten Knotenkraefte je Knoten"));
            if (at < 0)
                return text;
            result[at] = result[at].Contains("nodal sums") ? "the nodal sums for each node" : "Die aufsummierten Knotenkraefte je Knoten";
            int data = at + 1;
            int dummy;
            while (data < result.Count && !(V13.Tokens(result[data]).Length > 0 && int.TryParse(V13.Tokens(result[data])[0], out dummy)))
                data++;
            for (int i = data - at - 1; i < 4; i++)
                result.Insert(at + 1, "");
            return result.ToArray();
        }
    }
}
