/*
 * Reads a configuration section of plug-in entries and turns each child node into a proxy. Create
 * passes every node to LoadPlugIn. LoadPlugIn loads the named assembly from this assembly's
 * directory and adds one proxy to the shared list for each class that matches. GetResName supplies
 * an optional embedded icon. A failure on one node is traced, and the remaining nodes still load.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Reflection;
using System.Drawing;
using System.IO;

using OBDETIA.Contracts;
using SellaVia;
using SellaVia.Common;
using System.Configuration;

namespace OBDETIA.PlugIn
{
    public class PlugInConfigHandler : IConfigurationSectionHandler
    {
        #region IConfigurationSectionHandler 成員
        /// <summary>
        /// Counter for proxy ids. It only ever increases, so ids continue across all nodes handled
        /// by this instance, and the first match gets "1".
        /// </summary>
        private int ID = 0;

        public object Create(object parent,  object configContext, XmlNode section)
        {//method declaration for IConfigurationSectionHandler
            List<IPlugInProxy> r = new List<IPlugInProxy>();
            foreach (XmlNode node in section.ChildNodes)
            {
                this.LoadPlugIn(node, r);
            }
            return r;
        }
        #endregion

        private void LoadPlugIn(XmlNode refNode, List<IPlugInProxy> PlugInList)
        {
            string type = string.Empty;
            string assmblyFileName = null;
            bool autoInstance = false;
            try
            {
                // A node whose XML contains comment markers is skipped and adds nothing.
                if (refNode.OuterXml.Contains("<!--") || refNode.OuterXml.Contains("--&gt"))
                    return;

                type = XML.GetAttributes<string>(refNode, "type", "");
                assmblyFileName = XML.GetAttributes<string>(refNode, "assembly", "");
                // Missing attributes fall back to the defaults given. With an empty assembly name,
                // the combined path is the directory itself, and File.Exists rejects it.
                autoInstance = XML.GetAttributes<Boolean>(refNode, "AutoInstance", false);
                

                // A leading separator is dropped, so the name is combined with the directory.
                assmblyFileName = assmblyFileName.Trim().TrimStart('\\', '/');

                // Relative Path
                Uri exePath = new Uri(typeof(PlugInConfigHandler).Assembly.CodeBase);
                string dllFilePath = exePath.LocalPath;

                FileInfo fileinf = new FileInfo(dllFilePath);
                // For example, "\Plugins\A.dll" is trimmed to "Plugins\A.dll" and resolves beside
                // the loaded file of this assembly.
                dllFilePath = Path.Combine(fileinf.DirectoryName, assmblyFileName);

                if (!File.Exists(dllFilePath))
                    return;

                Assembly PlugInAssemblyReflection = Assembly.LoadFrom(dllFilePath);  // PlugIn Assembly

                foreach (Type classType in PlugInAssemblyReflection.GetTypes())
                {
                    if (!classType.IsClass)
                        continue;

                    // The interface check compares names only. The class's simple name must also
                    // equal the type attribute, and each class that matches adds its own proxy.
                    if (classType.GetInterface(typeof(IPlugIn).Name) == null)
                        continue;

                    if (classType.Name != type)
                        continue;

                    object[] objPlugInName = classType.GetCustomAttributes(typeof(PlugInNameAttribute), false);

                    string plugInName = classType.Name;

                    if (objPlugInName.Length > 0)
                        plugInName = ((PlugInNameAttribute)objPlugInName[0]).Name;

                    ID++;
                    string strResName = GetResName(PlugInAssemblyReflection, string.Format("{0}.{1}", type,"ico"));                    
                    if (strResName.Length > 0)
                    {
                        Image imgIconImage = Image.FromStream(PlugInAssemblyReflection.GetManifestResourceStream(strResName));
                        PlugInList.Add(new PlugInProxy(ID.ToString(), plugInName, classType, autoInstance, imgIconImage));
                    }
                    else
                    {
                        PlugInList.Add(new PlugInProxy(ID.ToString(), plugInName, classType, autoInstance, null));
                    }
                }
                
            }
            catch (Exception plugInLoadingException)
            {
                // Any exception from reading, loading or building ends work on this node only; it
                // is written to the trace with the type attribute.
                System.Diagnostics.Trace.WriteLine(string.Format("{0}: {1}", type, plugInLoadingException.Message), "LoadPlugIn");
            }
        }

        /// <summary>
        /// Returns the first manifest resource name containing the search text, such as "X.Foo.ico"
        /// for type "Foo". Returns an empty string if no name contains it.
        /// </summary>
        private string GetResName(Assembly asmbl, string SearchIconResString)
        {
            string[] resNames = asmbl.GetManifestResourceNames();
            for (int i = 0; i <= resNames.Length - 1; i++)
            {
                if (resNames[i].IndexOf(SearchIconResString) >= 0)
                {
                    return resNames[i];
                }
            }
            return string.Empty;
        }
    }
}
