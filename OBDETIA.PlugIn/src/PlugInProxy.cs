/*
 * Holds a plug-in's id, display name, class type and optional icon, and creates the plug-in object
 * either at construction or on first access.
 */
using System;
using System.Drawing;
using SellaVia.Common;
using OBDETIA.Contracts;

namespace OBDETIA.PlugIn
{
    class PlugInProxy : IPlugInProxy
    {
        internal PlugInProxy(string id, string name, Type plugInType, bool autoInstance, Image image)
        {
            _id = id;
            _name = name;
            _PlugInType = plugInType;
            _Image = image;
            // With autoInstance the object is built immediately, so an exception from the
            // plug-in's constructor surfaces from this constructor.
            if (autoInstance)
                CreateInstance();
        }

        private string _id;
        private string _name;
        private Type _PlugInType;
        private System.Drawing.Image _Image;

        IPlugIn _plugIn = null;
        /// <summary>
        /// 取得對映的PlugIn實體
        /// </summary>
        /// <returns></returns>
        public IPlugIn PlugIn
        {
            get
            {
                // Lazy creation: the first read builds the instance, and later reads return that
                // same object.
                if (_plugIn == null)
                    CreateInstance();
                return _plugIn;
            }

        }

        public string Id
        {
            get
            {
                return _id;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
        }

        public Image Image
        {
            get
            {
                return _Image;
            }
        }

        private void CreateInstance()
        {
            // Requires a public parameterless constructor, otherwise Activator throws.
            _plugIn = (IPlugIn)Activator.CreateInstance(_PlugInType);
        }
    }
}
