using System;
using System.IO;
using System.Windows;
using Microsoft.Win32;

namespace SellaVia.WPF
{
    /// <summary>
    /// The document a <see cref="LoadSave"/> loads and saves: it reads and writes the file named by
    /// LoadSave.FileName and tells whether there are unsaved changes.
    /// </summary>
    public interface ILoadSave
    {
        bool DataChanged();

        bool LoadFile();

        bool SaveFile();
    }

    /// <summary>
    /// A list of the files last opened or saved.
    /// </summary>
    public interface IRecentFileList
    {
        /// <summary>Puts the file at the top of the list.</summary>
        void InsertFile(string fileName);

        /// <summary>Stores the list in the settings.</summary>
        void Save();
    }

    /// <summary>
    /// Open, save and save-as of one document with the file dialogs, and the question whether unsaved
    /// changes are to be saved first. The document itself is read and written by its <see cref="ILoadSave"/>.
    /// </summary>
    public class LoadSave
    {
        private readonly ILoadSave m_owner;
        private readonly IRecentFileList m_recentFileList;
        private string m_fileName = string.Empty;

        /// <param name="owner">the document</param>
        /// <param name="recentFileList">the list that gets every file opened or saved; may be null</param>
        public LoadSave(ILoadSave owner, IRecentFileList recentFileList)
        {
            m_owner = owner;
            m_recentFileList = recentFileList;
            Filter = string.Empty;
        }

        /// <summary>The document's file; empty while the document has none.</summary>
        public string FileName
        {
            get { return m_fileName; }
            set { m_fileName = value ?? string.Empty; }
        }

        /// <summary>The file dialogs' filter, e.g. "Name (*.ext)|*.ext".</summary>
        public string Filter { get; set; }

        /// <summary>
        /// Asks about unsaved changes, then for the file to open, and opens it.
        /// </summary>
        public bool Load()
        {
            if (!SecurityQuestion())
                return false;
            OpenFileDialog dialog = new OpenFileDialog { Filter = Filter, CheckFileExists = true };
            if (FileName.Length > 0)
                dialog.InitialDirectory = Path.GetDirectoryName(Path.GetFullPath(FileName));
            if (dialog.ShowDialog() != true)
                return false;
            return Load(dialog.FileName);
        }

        /// <summary>
        /// Opens the file; when the document cannot read it, the file name stays the previous one.
        /// </summary>
        public bool Load(string fileName)
        {
            string previous = FileName;
            FileName = fileName;
            if (!m_owner.LoadFile())
            {
                FileName = previous;
                return false;
            }
            Remember();
            return true;
        }

        /// <summary>
        /// Saves to the document's file, or asks for one (SaveAs) while it has none.
        /// </summary>
        public bool Save()
        {
            if (FileName.Length == 0)
                return SaveAs();
            if (!m_owner.SaveFile())
                return false;
            Remember();
            return true;
        }

        /// <summary>
        /// Asks for a file and saves to it; when saving fails, the file name stays the previous one.
        /// </summary>
        public bool SaveAs()
        {
            SaveFileDialog dialog = new SaveFileDialog { Filter = Filter, OverwritePrompt = true };
            if (FileName.Length > 0)
            {
                dialog.InitialDirectory = Path.GetDirectoryName(Path.GetFullPath(FileName));
                dialog.FileName = Path.GetFileName(FileName);
            }
            if (dialog.ShowDialog() != true)
                return false;
            string previous = FileName;
            FileName = dialog.FileName;
            if (!m_owner.SaveFile())
            {
                FileName = previous;
                return false;
            }
            Remember();
            return true;
        }

        /// <summary>
        /// With unsaved changes, asks whether to save them: Yes saves (true if saved), No discards (true),
        /// Cancel keeps them (false). Without changes, true.
        /// </summary>
        public bool SecurityQuestion()
        {
            if (!m_owner.DataChanged())
                return true;
            string name = FileName.Length > 0 ? Path.GetFileName(FileName) : "the new document";
            switch (MessageBox.Show("Save the changes to " + name + "?", "Save", MessageBoxButton.YesNoCancel, MessageBoxImage.Question))
            {
                case MessageBoxResult.Yes:
                    return Save();
                case MessageBoxResult.No:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Stores the recent file list in the settings.
        /// </summary>
        public void SaveSettings()
        {
            if (m_recentFileList != null)
                m_recentFileList.Save();
        }

        private void Remember()
        {
            if (m_recentFileList != null)
                m_recentFileList.InsertFile(FileName);
        }
    }
}
