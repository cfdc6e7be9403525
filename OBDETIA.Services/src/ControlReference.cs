using System;
using System.Xml;

namespace OBDETIA.Services
{
  /// <summary>
  /// Defines type to reference to one control.
  /// </summary>
  class ControlReference
  {
    protected internal string Key { get { return m_key; } }

    protected internal string ClassName { get { return m_className; } }

    protected internal string AssemblyName { get { return m_assemblyName; } }
 

    public ControlReference()
    {
    }

    /// <summary>
    /// Creates the specified kind of reference based on the readed XmlNode.
    /// </summary>
    static internal ControlReference createServiceReference(XmlNode node)
    {
      ControlReference reference = null;
      // Matching is case-insensitive. XML comment nodes give null, so callers must skip null
      // results, and any other element name throws.
      switch (node.Name.ToLower())
      {
        case "control":
          reference = new ControlReference();
          break;
        case "#comment":
          break;
        default:
          throw new ApplicationException("Invalid reference type reference: " + node.Name);
      }

      if(reference != null)
        reference.FromConfigSection(node);

      return reference;
    }

    /// <summary>
    /// Loads the information from config section.
    /// </summary>
    virtual internal void FromConfigSection(XmlNode node)
    {
      // Key, Class and Assembly must all be present; a missing attribute makes the indexer return
      // null, and reading Value then throws.
      m_key = node.Attributes["Key"].Value;
      m_className = node.Attributes["Class"].Value;
      m_assemblyName = node.Attributes["Assembly"].Value;
    }

    protected string m_key = string.Empty;
    protected string m_className = string.Empty;
    protected string m_assemblyName = string.Empty;

 
  }
}
