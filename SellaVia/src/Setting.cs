using System;
using System.IO;
using System.Reflection;
using System.Xml;

namespace SellaVia
{
    /// <summary>
    /// The user settings of the program: one XML file with a &lt;Profile name="..."&gt; element per profile,
    /// in which every value is stored as &lt;Section&gt;&lt;Key value="..."/&gt;&lt;/Section&gt; (or
    /// Section/SubSection/Key). Values are written as strings and read back typed, with a default when missing.
    /// </summary>
    public static class Setting
    {
        private static readonly object m_lock = new object();
        private static XmlDocument m_document;
        private static XmlElement m_profile;
        private static string m_fileName;

        /// <summary>
        /// Reads the settings file and selects a profile. An empty file name means the default file
        /// Setting.xml in the user's application data folder (SellaVia/&lt;program&gt;); a missing or
        /// unreadable file starts empty.
        /// </summary>
        public static void Load(string fileName, string profile)
        {
            lock (m_lock)
            {
                if (string.IsNullOrEmpty(fileName))
                {
                    Assembly entry = Assembly.GetEntryAssembly();
                    fileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                        "SellaVia", entry == null ? "SellaVia" : entry.GetName().Name, "Setting.xml");
                }
                m_fileName = fileName;
                m_document = new XmlDocument();
                try
                {
                    if (File.Exists(fileName))
                        m_document.Load(fileName);
                }
                catch (Exception e)
                {
                    System.Diagnostics.Trace.WriteLine("Settings not readable: " + e.Message, "Setting");
                    m_document = new XmlDocument();
                }
                SelectProfile(string.IsNullOrEmpty(profile) ? "Default" : profile);
            }
        }

        /// <summary>
        /// Writes all profiles back to the file given to <see cref="Load"/>; without a Load nothing is written.
        /// </summary>
        public static void Save()
        {
            lock (m_lock)
            {
                if (m_fileName == null)
                    return;
                string directory = Path.GetDirectoryName(Path.GetFullPath(m_fileName));
                Directory.CreateDirectory(directory);
                m_document.Save(m_fileName);
            }
        }

        public static T GetValue<T>(string section, string key, T defaultValue)
        {
            return Get(defaultValue, section, key);
        }

        public static T GetValue<T>(string section, string subSection, string key, T defaultValue)
        {
            return Get(defaultValue, section, subSection, key);
        }

        public static void SetValue<T>(string section, string key, T value)
        {
            Set(value, section, key);
        }

        public static void SetValue<T>(string section, string subSection, string key, T value)
        {
            Set(value, section, subSection, key);
        }

        private static void Set<T>(T value, params string[] path)
        {
            lock (m_lock)
                Node(true, path).SetAttribute("value", value == null ? string.Empty : value.ToString());
        }

        private static T Get<T>(T defaultValue, params string[] path)
        {
            lock (m_lock)
                return XML.GetAttributes(Node(false, path), "value", defaultValue);
        }

        /// <summary>
        /// Finds the element of a path in the current profile, creating it when asked to.
        /// </summary>
        private static XmlElement Node(bool create, params string[] path)
        {
            if (m_profile == null)
            {
                m_document = m_document ?? new XmlDocument();
                SelectProfile("Default");
            }
            XmlElement node = m_profile;
            foreach (string name in path)
            {
                XmlElement child = node.SelectSingleNode(XmlConvert.EncodeLocalName(name)) as XmlElement;
                if (child == null)
                {
                    if (!create)
                        return null;
                    child = (XmlElement)node.AppendChild(m_document.CreateElement(XmlConvert.EncodeLocalName(name)));
                }
                node = child;
            }
            return node;
        }

        private static void SelectProfile(string profile)
        {
            XmlElement root = m_document.DocumentElement;
            if (root == null)
                root = (XmlElement)m_document.AppendChild(m_document.CreateElement("Settings"));
            foreach (XmlNode node in root.SelectNodes("Profile"))
            {
                if (((XmlElement)node).GetAttribute("name") == profile)
                {
                    m_profile = (XmlElement)node;
                    return;
                }
            }
            m_profile = (XmlElement)root.AppendChild(m_document.CreateElement("Profile"));
            m_profile.SetAttribute("name", profile);
        }
    }
}
