// Stand-in for Z88 V14's mesher z88n.exe (see Program.cs): translates the V14 z88ni.txt that
// Z88Calculation writes into Debian's V13 layout, runs Debian's z88n, and writes its mesh back in the V14
// layout as z88structure.txt, with z88n.log.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Z88Stub
{
    internal static class Mesher
    {
        /// <summary>Edges of an 8-node hexahedron whose mid nodes make Z88's 20-node hexahedron (nodes 9 to 20).</summary>
        private static readonly int[,] HexaEdges = { { 1, 2 }, { 2, 3 }, { 3, 4 }, { 4, 1 }, { 5, 6 }, { 6, 7 }, { 7, 8 }, { 8, 5 },
                                                     { 1, 5 }, { 2, 6 }, { 3, 7 }, { 4, 8 } };

        public static int Run(string work)
        {
            StringBuilder log = new StringBuilder();
            bool ok = Mesh(work, log);
            File.WriteAllText(Path.Combine(work, "z88n.log"), log.ToString());
            return ok ? 0 : 1;
        }

        private static bool Mesh(string work, StringBuilder log)
        {
            string ni = V13.Find(work, "z88ni.txt");
            if (ni == null)
            {
                log.AppendLine("### cannot open z88ni.txt ###");
                return false;
            }
            // V14: header "DIM NKP NE NFG 0 0 0 text"; nodes "nr dof x y [z]"; per super element "nr type" and its
            // nodes; per super element "nr fe-type" and the subdivision "4E 2E [3E]".
            string[] lines = File.ReadAllLines(ni).Where(l => l.Trim() != "").ToArray();
            string[] head = V13.Tokens(lines[0]);
            int dim = int.Parse(head[0]), nkp = int.Parse(head[1]), ne = int.Parse(head[2]);
            List<string[]> nodes = lines.Skip(1).Take(nkp).Select(V13.Tokens).ToList();
            List<string> elements = new List<string>();
            bool plate = false;
            for (int i = 0; i < ne; i++)
            {
                string[] e = V13.Tokens(lines[1 + nkp + 2 * i]);
                List<int> nrs = V13.Tokens(lines[2 + nkp + 2 * i]).Select(int.Parse).ToList();
                int type = int.Parse(e[1]);
                if (type == 1)
                {
                    // Debian's z88n has no 8-node super elements: the same hexahedron as a 20-node one (type 10),
                    // its mid nodes added as new nodes; it still generates 8-node finite elements (type 1).
                    for (int k = 0; k < 12; k++)
                    {
                        string[] a = nodes[nrs[HexaEdges[k, 0] - 1] - 1], b = nodes[nrs[HexaEdges[k, 1] - 1] - 1];
                        nodes.Add(new[] { (nodes.Count + 1).ToString(), a[1],
                            V13.Str((V13.Num(a[2]) + V13.Num(b[2])) / 2), V13.Str((V13.Num(a[3]) + V13.Num(b[3])) / 2),
                            V13.Str((V13.Num(a[4]) + V13.Num(b[4])) / 2) });
                        nrs.Add(nodes.Count);
                    }
                    type = 10;
                }
                else if (type != 7 && type != 8 && type != 10 && type != 11 && type != 12 && type != 20)
                {
                    log.AppendLine(string.Format("### super element type {0}: Debian's z88n (V13) meshes only types 1, 7, 8, 10, 11, 12, 20 ###", type));
                    return false;
                }
                plate |= type == 20;
                elements.Add(e[0] + " " + type);
                elements.Add(string.Join(" ", nrs));
            }
            List<string> subdivisions = new List<string>();
            for (int i = 0; i < ne; i++)
            {
                subdivisions.Add(string.Join(" ", V13.Tokens(lines[1 + nkp + 2 * ne + 2 * i]).Take(2)));
                // "4E 2E" → "4 E 2 E"
                subdivisions.Add(string.Join(" ", Regex.Matches(lines[2 + nkp + 2 * ne + 2 * i], @"(\d+)\s*([EeLl])")
                    .Cast<Match>().Select(m => m.Groups[1].Value + " " + m.Groups[2].Value)));
            }

            // V13: header "DIM NKP NE NFG NEG KFLAG IBFLAG IPFLAG IQFLAG NIFLAG", then nodes, super elements, the
            // material lines (one placeholder here: the mesh is all that is read back), the subdivisions.
            string folder = V13.Folder(work);
            List<string> v13 = new List<string>();
            v13.Add(string.Format("{0} {1} {2} {3} 1 0 0 {4} 0 0", dim, nodes.Count, ne, nodes.Sum(n => int.Parse(n[1])), plate ? 1 : 0));
            v13.AddRange(nodes.Select(n => string.Join(" ", n.Take(2 + dim))));
            v13.AddRange(elements);
            v13.Add(string.Format("1 {0} 1 0.3 2 1{1}", ne, plate ? " 0" : ""));
            v13.AddRange(subdivisions);
            File.WriteAllLines(Path.Combine(folder, "z88ni.txt"), v13);
            string i1 = Path.Combine(folder, "z88i1.txt");
            if (File.Exists(i1))
                File.Delete(i1);
            if (!V13.Run(folder, "z88n", "", log))
                return false;
            string[] mesh = File.Exists(i1) ? File.ReadAllLines(i1).Where(l => l.Trim() != "").ToArray() : new string[0];
            if (mesh.Length == 0)
            {
                log.AppendLine("### Debian's z88n wrote no mesh (z88i1.txt) ###");
                return false;
            }

            // Back to V14: header "DIM NKP NE NFG KFLAG", nodes "nr dof x y [z]", elements "nr type" and their nodes;
            // V13's comments and material lines are left out.
            head = V13.Tokens(mesh[0]);
            dim = int.Parse(head[0]);
            int nodeCount = int.Parse(head[1]), elementCount = int.Parse(head[2]);
            List<string> structure = new List<string>();
            structure.Add(string.Format("{0} {1} {2} {3} 0", dim, nodeCount, elementCount, head[3]));
            structure.AddRange(mesh.Skip(1).Take(nodeCount).Select(l => string.Join(" ", V13.Tokens(l).Take(2 + dim))));
            for (int i = 0; i < elementCount; i++)
            {
                structure.Add(string.Join(" ", V13.Tokens(mesh[1 + nodeCount + 2 * i]).Take(2)));
                structure.Add(string.Join(" ", V13.Tokens(mesh[2 + nodeCount + 2 * i])));
            }
            File.WriteAllLines(Path.Combine(work, "z88structure.txt"), structure);
            return true;
        }
    }
}
