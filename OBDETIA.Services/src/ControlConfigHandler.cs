/*
 * Turns each child element of the "Controls" configuration section into a ControlReference, in
 * document order, and drops nodes for which createServiceReference returns null.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Xml;

namespace OBDETIA.Services
{
    /// <summary>
    /// Creates the list of control references from the configuration section.
    /// </summary>
    class ControlConfigHandler : IConfigurationSectionHandler
    {
        #region IConfigurationSectionHandler Members

        /// <summary>
        /// A section without child elements yields an empty list rather than null.
        /// </summary>
        public object Create(object parent, object configContext, XmlNode section)
        {
            List<ControlReference> controls = new List<ControlReference>();
            foreach (XmlNode node in section.ChildNodes)
            {
                ControlReference reference = ControlReference.createServiceReference(node);
                if (reference != null)
                    controls.Add(reference);
            }
            return controls;
        }

        #endregion
    }
}
