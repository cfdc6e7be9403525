/*
 * Holds one load combination as a name, a number, a rule string and the load case numbers it
 * combines; the full constructor keeps the caller's list reference, so later changes to that list
 * show through.
 */
using System.Collections.Generic;

namespace SellaVia.Z88
{
  public class FemLoadCombination
  {
    protected string name;
    protected int id;
    protected string rule;
    protected List<int> loadcases;

    public FemLoadCombination() { }

    public FemLoadCombination(string lc, int no, string regel, List<int> cases)
    {
      name = lc;
      id = no;
      rule = regel;
      loadcases = cases;
    }
    public List<int> Loadcases
    {
      get { return loadcases; }
      set { loadcases = value; }
    }
    public string Name
    {
      get { return name; }
      set { name = value; }
    }
    public int Id
    {
      get { return id; }
      set { id = value; }
    }
    public string Rule
    {
      get { return rule; }
      set { rule = value; }
    }
  }
}
