/*
 * Keeps up to ten full file paths, newest first. They are read from the settings once, in the
 * constructor, and written back only when Save is called, so inserts made without a later Save are
 * lost.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SellaVia.WPF
{
    /// <summary>
    /// The files last opened or saved, newest first, kept in the setting RecentFiles/Files
    /// (full paths separated by '|').
    /// </summary>
    public class WPFRecentFileList : IRecentFileList
    {
        private const int MaxFiles = 10;
        private readonly List<string> m_files;

        public WPFRecentFileList()
        {
            // An empty setting gives an empty list, and stored entries past the tenth are dropped.
            m_files = Setting.GetValue("RecentFiles", "Files", string.Empty)
                .Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).Take(MaxFiles).ToList();
        }

        public void InsertFile(string fileName)
        {
            string path = Path.GetFullPath(fileName);
            // Matching ignores case, so "C:\A.dat" and "c:\a.dat" count as one file; an existing
            // entry moves to the front and is not added twice.
            m_files.RemoveAll(file => string.Equals(file, path, StringComparison.OrdinalIgnoreCase));
            m_files.Insert(0, path);
            // An insert into a full list of ten gives eleven entries, and the oldest one, at index
            // 10, is removed.
            if (m_files.Count > MaxFiles)
                m_files.RemoveRange(MaxFiles, m_files.Count - MaxFiles);
        }

        public void Save()
        {
            Setting.SetValue("RecentFiles", "Files", string.Join("|", m_files));
        }
    }
}
