using System;
using System.ComponentModel;

using OBDETIA.Contracts;

namespace OBDETIA.Services
{
  /// <summary>
  /// The Plus option, a purchased extra. It starts locked and disabled; no password unlocks it (no
  /// key exists), and while it is locked it cannot be enabled.
  /// </summary>
  class PlusService : IPlusService
  {
    private bool m_enabled = false;
    private readonly bool m_isUnlock = false;

    public event PropertyChangedEventHandler PropertyChanged;

    public string Name { get { return GetType().FullName; } }

    public bool Enabled
    {
      get { return m_enabled; }
      set
      {
        // Only an unlocked option can be switched on.
        bool enabled = value && m_isUnlock;
        if (enabled == m_enabled)
          return;
        m_enabled = enabled;
        firePropertyChanged("Enabled");
      }
    }

    public bool IsUnlock { get { return m_isUnlock; } }

    public bool WillUnlock(String passwort)
    {
      return false;
    }

    public bool CheckPasswort(String passwort)
    {
      return m_isUnlock;
    }

    public void DoLock()
    {
      Enabled = false;
    }

    public override bool Equals(object obj)
    {
      var service = obj as OBDETIA.Contracts.IService;
      if (service != null)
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

    private void firePropertyChanged(string propertyName)
    {
      PropertyChangedEventHandler handler = PropertyChanged;
      if (handler != null)
        handler(this, new PropertyChangedEventArgs(propertyName));
    }
  }
}
