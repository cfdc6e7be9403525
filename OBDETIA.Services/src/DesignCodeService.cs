/*
 * Holds design codes keyed by their ID. They are filled in when the application service finishes
 * loading, by asking the factory service to create them. Lookups by EDesignCode return the
 * matching code, and enumeration yields the stored codes.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using OBDETIA.Contracts;
using SellaVia.Common;

namespace OBDETIA.Services
{
  class DesignCodeService : IDesignCodeService
  {
    public DesignCodeService()
    {
      Values = new Dictionary<EDesignCode, IDesignCode>();
    }

    public string Name { get { return GetType().FullName; } }

    public IDesignCode this[EDesignCode designCode]
    {
      get
      {
        IDesignCode code = null;
        // TryGetValue leaves code null when the key is absent, so the indexer returns null instead
        // of throwing.
        Values.TryGetValue(designCode, out code);
        return code;
      }
    }

    private Dictionary<EDesignCode, IDesignCode> Values { get; set; }

    public override bool Equals(object obj)
    {
      // Any IService whose full type name matches counts as equal, whatever instance it is.
      var service = obj as OBDETIA.Contracts.IService;
      if (service != null)
        return string.Equals(this.Name, service.Name);

      return false;
    }

    public override int GetHashCode()
    {
      return base.GetHashCode();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return this.Values.Values.GetEnumerator();
    }

    public IEnumerator<IDesignCode> GetEnumerator()
    {
      return this.Values.Values.GetEnumerator();
    }

    public void Dispose()
    {
    }

    public void OnApplicationServiceLoadFinished(IApplicationService sender)
    {
      // Dictionary.Add throws if two created codes share an ID, or if this handler runs a second
      // time.
      foreach (var designCode in sender.GetService<IFactoryService>().createDesignCodes())
        this.Values.Add(designCode.ID, designCode);
    }
 
  }
}
