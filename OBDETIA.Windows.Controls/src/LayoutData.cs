using System;
using System.IO;

namespace OBDETIA.Windows.Controls
{
    /// <summary>
    /// The docking layout of the client page as XML: the default one taken from the XAML, and the
    /// user's one, kept in a file of the user's application data folder.
    /// </summary>
    public class LayoutData
    {
        private string m_xmllayout;
        private bool m_read;

        public string Defaultlayout { get; set; }

        /// <summary>
        /// The user's layout; read from the file on first use, null while nothing was saved.
        /// </summary>
        public string Xmllayout
        {
            get
            {
                if (!m_read && File.Exists(FileName))
                    m_xmllayout = File.ReadAllText(FileName);
                m_read = true;
                return m_xmllayout;
            }
            set
            {
                m_xmllayout = value;
                m_read = true;
            }
        }

        private static string FileName
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "OBDETIA", "Layout.xml"); }
        }

        public void SaveLayoutToFile()
        {
            if (Xmllayout == null)
                return;
            Directory.CreateDirectory(Path.GetDirectoryName(FileName));
            File.WriteAllText(FileName, Xmllayout);
        }
    }
}
