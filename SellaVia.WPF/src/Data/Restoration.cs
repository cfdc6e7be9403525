using System.IO;
using System.Linq;

namespace SellaVia.Data.WPF.Restoration
{
    /// <summary>
    /// Crash recovery: picks the restoration file to load at start.
    /// </summary>
    public class Restoration
    {
        /// <summary>
        /// The newest (last written) of the restoration files that still exist, or null when there is none.
        /// </summary>
        public FileInfo GetRestorationFileInfo(string[] restorationFiles)
        {
            if (restorationFiles == null)
                return null;
            return restorationFiles.Where(file => !string.IsNullOrEmpty(file)).Select(file => new FileInfo(file))
                .Where(file => file.Exists).OrderByDescending(file => file.LastWriteTimeUtc).FirstOrDefault();
        }
    }
}
