using System;

namespace OBDETIA.Services
{
    using System.Xml;

    /// <summary>
    /// Class implements a service reference.
    /// </summary>
    class ServiceReference
    {
        #region Fields

        /// <summary>
        /// Identifier of the service reference.
        /// </summary>
        protected string m_id = string.Empty;

        /// <summary>
        /// member variable of property <see cref="Description"/>
        /// </summary>
        protected string m_description = string.Empty;

        /// <summary>
        /// member variable of property <see cref="KeyTypename"/>
        /// </summary>
        protected string m_keyTypename = string.Empty;

        /// <summary>
        /// member variable of property <see cref="AssemblyName"/>
        /// </summary>
        protected string m_assemblyName = string.Empty;

        /// <summary>
        /// member variable of property <see cref="ImplementationTypename"/>
        /// </summary>
        protected string m_implementationTypename = string.Empty;

        /// <summary>
        /// Zero by default, so a reference without maxRunTimeLevel loads only at runtime level 0.
        /// </summary>
        protected int m_maxRuntimeLevel = 0;

        /// <summary>
        /// True by default, so a reference without a batch attribute is also loaded in batch mode.
        /// </summary>
        protected bool m_batch = true;
        #endregion

        #region Properties

        /// <summary>
        /// Gets description.
        /// </summary>
        protected internal string Description
        {
            get { return m_description; }
        }

        /// <summary>
        /// Gets the typename of the service reference.
        /// </summary>
        protected internal string KeyTypename
        {
            get { return m_keyTypename; }
        }

        /// <summary>
        /// Gets the assembly name of the service reference.
        /// </summary>
        protected internal string AssemblyName
        {
            get { return m_assemblyName; }
        }

        /// <summary>
        /// Gets the implementation typename of the service reference.
        /// </summary>
        protected internal string ImplementationTypename
        {
            get { return m_implementationTypename; }
        }

        protected internal bool Batch
        {
            get { return m_batch; }
        }

        protected internal int MaximalRuntimeLevel
        {
            get { return m_maxRuntimeLevel; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Creates a service reference out of a <see cref="System.Xml.XmlNode"/>. 
        /// </summary>
        /// <param name="node">XmlNode containing the config data.</param>
        /// <returns>ServiceReference</returns>
        static internal ServiceReference createServiceReference(XmlNode node)
        {
            ServiceReference reference = null;
            // Matching ignores case, so "Service" and "SERVICE" are accepted as well.
            switch (node.Name.ToLower())
            {
                case "service":
                    {
                        reference = new ServiceReference();
                        break;
                    }
                // XML comments inside the section are ignored; any other element name aborts
                // reading the whole section.
                case "#comment":
                    {
                        break;
                    }
                default:
                    {
                        throw new ApplicationException("Invalid reference type reference: " + node.Name);
                    }
            }
            if (reference != null)
                reference.FromConfigSection(node);
            return reference;
        }
        /// <summary>
        /// Uses the config section to initialize all member variables with the serialized data. 
        /// </summary>
        /// <param name="node">Xml node containing the serialized data.</param>
        internal virtual void FromConfigSection(XmlNode node)
        {
            XmlAttribute attribute = null;

            attribute = node.Attributes["id"];
            if (attribute != null)
                m_id = attribute.Value;

            attribute = node.Attributes["description"];
            if (attribute != null)
                m_description = attribute.Value;

            attribute = node.Attributes["batch"];
            if (attribute != null)
                m_batch = Convert.ToBoolean(attribute.Value);

            attribute = node.Attributes["maxRunTimeLevel"];
            // An unparsable value leaves the level at 0, because TryParse writes 0 on failure.
            if (attribute != null)
                int.TryParse(attribute.Value, out m_maxRuntimeLevel);

            // type, assembly and implementationType are required; a missing one throws a
            // NullReferenceException here.
            m_keyTypename = node.Attributes["type"].Value;
            m_assemblyName = node.Attributes["assembly"].Value;
            m_implementationTypename = node.Attributes["implementationType"].Value;
        }

        #endregion
    }
}
