/*
 * Holds the current main linear, point-load and distributed-load units, which start as cm, kN and
 * kN/m2, and notifies attached listeners when one changes. Attaching subscribes the listener's
 * OnMeasurementUnitChanged to a private event and records the listener in a list. Each setter
 * raises the event only for a differing value, passing the property name and the new unit.
 */
using System.Collections.Generic;

using OBDETIA.Contracts;
using SellaVia.Common;
using SellaVia.Measurement;

namespace OBDETIA.Services
{
  class MeasurementService : IMeasurementService
  {

    private event MeasurementUnitChangedHandler m_measurementUnitChangedEvent;
    private delegate void MeasurementUnitChangedHandler(object sender, string propertyName, MeasurementUnit unit);
    /// <summary>
    /// Tracks attached clients so attach can reject duplicates and detach can reject clients that
    /// were never attached; the event itself holds the delegates.
    /// </summary>
    private List<IMeasurementServiceListener> m_listener = null;

    private MeasurementUnit<Linear> m_mainLinearUnit = Linear.cm;
    private MeasurementUnit<Pointload> m_mainPointloadUnit = Pointload.kN;
    private MeasurementUnit<Distributedload> m_mainDistributedloadUnit = Distributedload.kN_m2;

    public MeasurementService()
    {
      this.m_listener = new List<IMeasurementServiceListener>();
    }

    public string Name { get { return this.GetType().FullName; } }
 

    MeasurementUnit<Linear> IMeasurementService.MainLinearUnit
    { 
      get { return m_mainLinearUnit; }
      set 
      { 
        // When the assigned unit compares equal to the current one, nothing is stored again and no
        // event fires.
        if (value!=m_mainLinearUnit) 
        {
          m_mainLinearUnit = value;
          fireUnitChanged("MainLinearUnit", this.m_mainLinearUnit);
        }
      }
    }
    MeasurementUnit<Pointload> IMeasurementService.MainPointloadUnit
    {
      get { return m_mainPointloadUnit; }
      set
      {
        if (value != m_mainPointloadUnit)
        {
          m_mainPointloadUnit = value;
          fireUnitChanged("MainPointloadUnit", this.m_mainPointloadUnit);
        }
      }
    }
    MeasurementUnit<Distributedload> IMeasurementService.MainDistributedloadUnit
    {
      get { return m_mainDistributedloadUnit; }
      set
      {
        if (value != m_mainDistributedloadUnit)
        {
          m_mainDistributedloadUnit = value;
          fireUnitChanged("MainDistributedloadUnit", this.m_mainDistributedloadUnit);
        }
      }
    }

    public override bool Equals(object obj)
    {
      var service = obj as OBDETIA.Contracts.IService;
      if(service!=null)
        return string.Equals(this.Name, service.Name);

      return false;
    }

    public override int GetHashCode()
    {
      return base.GetHashCode();
    }


    public void Dispose()
    {
    }


    public void OnApplicationServiceLoadFinished(IApplicationService sender)
    {   
    }

    bool IAttachableService<IMeasurementServiceListener>.attach(IMeasurementServiceListener client)
    {
      // Returns false for null or an already attached client, so a listener is never subscribed
      // twice.
      bool result = (client != null && !m_listener.Contains(client));

      if (result)
      {
        this.m_measurementUnitChangedEvent += new MeasurementUnitChangedHandler(client.OnMeasurementUnitChanged);
        this.m_listener.Add(client);
      }

      return result;
    }

    bool IAttachableService<IMeasurementServiceListener>.detach(IMeasurementServiceListener client)
    {
      bool result = (client != null && m_listener.Contains(client));

      if (result)
      {
        // A new delegate with the same target and method equals the one added in attach, so this
        // removes that subscription.
        this.m_measurementUnitChangedEvent -= new MeasurementUnitChangedHandler(client.OnMeasurementUnitChanged);
        this.m_listener.Remove(client);
      }

      return result;
    }

    private void fireUnitChanged(string propertyName, MeasurementUnit unit)
    {
      // The event is null when no listener is attached, and the null check then skips the call.
      if (m_measurementUnitChangedEvent != null)
        m_measurementUnitChangedEvent(this, propertyName, unit);
    }
    
  }
}
