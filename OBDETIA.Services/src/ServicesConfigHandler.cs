using System.Collections.Generic;
using System.Configuration;
using System.Xml;

namespace OBDETIA.Services
{
    /// <summary>
    /// Uses configuration section.  
    /// </summary>
    class ServicesConfigHandler : IConfigurationSectionHandler
    {
        #region IConfigurationSectionHandler Members

        /// <summary>
        /// Instantiates a list of service references according to the config section.
        /// </summary>
        /// <param name="parent">The configuration settings in a corresponding parent configuration section. </param>
        /// <param name="configContext">Reserved. Not used.</param>
        /// <param name="section">The <see cref="XmlNode"/> that contains the configuration information from the configuration file. </param>
        /// <returns> A configuration object of type <see cref="List{ServiceReference}"/>.</returns>
        public object Create(object parent, object configContext, XmlNode section)
        {
            List<ServiceReference> services = new List<ServiceReference>();
            foreach (XmlNode node in section.ChildNodes)
            {
                // Comment nodes return null and are left out, so the list holds only service
                // elements in document order.
                ServiceReference reference = ServiceReference.createServiceReference(node);
                if (reference != null)
                    services.Add(reference);
            }
            // Services are later loaded in this order, so the order in the config decides lookup
            // precedence.
            return services;
        }

        #endregion
    }
}
