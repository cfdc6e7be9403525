/*
 * Exposes the plug-in proxies built from the "PlugIns" configuration section as a service. The
 * list is read once, when the service is constructed.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using OBDETIA.Contracts;
using SellaVia.Common;
using System.Configuration;

namespace OBDETIA.PlugIn
{
    class PlugInService : IPlugInService
    {
        #region Constructor
        public PlugInService()
        {
            // GetSection runs the section handler's Create, and its result replaces the empty list
            // set by the field initializer.
            _plugInList = (List<IPlugInProxy>)ConfigurationManager.GetSection("PlugIns");
        }
        #endregion

        List<IPlugInProxy> _plugInList = new List<IPlugInProxy>();

        #region IPlugInService 成員

        public List<IPlugInProxy> List
        {
            get { return _plugInList; }
        }
        #endregion

        #region IService 成員

        public string Name
        {
            get { return this.GetType().FullName; }
        }
        #endregion

        #region IDisposable 成員

        public void Dispose()
        {
        }

        #endregion

        #region IService 成員


        /// <summary>
        /// Nothing needs doing once other services have loaded.
        /// </summary>
        public void OnApplicationServiceLoadFinished(OBDETIA.Contracts.IApplicationService sender)
        {
            
        }

        #endregion
    }
}
