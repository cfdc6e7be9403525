/*
 * One load combination: a name, an int Id, a Rule string and a List<int> of Loadcases; IResults
 * keeps lists of these.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using SellaVia.Data;

namespace OBDETIA.Contracts
{
     public interface ILoadCombination : INotifyPropertyChanged, IDataXMLValues
    {
        String Name { get; set; }
        int Id { get; set; }
        String Rule { get; set; }
        List<int> Loadcases { get; set; }
    }
}
