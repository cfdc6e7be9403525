using System;
using System.Diagnostics;

namespace SellaVia
{
    /// <summary>
    /// Opens the user's mail program.
    /// </summary>
    public static class EMail
    {
        /// <summary>
        /// Starts a new mail to the address through the system's mailto: handler. A failure (no mail
        /// program) is traced, not thrown, since the call comes from a click.
        /// </summary>
        public static void Start(string address)
        {
            string target = (address ?? string.Empty).Trim();
            if (!target.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase))
                target = "mailto:" + target;
            try
            {
                Process.Start(new ProcessStartInfo(target) { UseShellExecute = true });
            }
            catch (Exception e)
            {
                Trace.WriteLine("No mail program for " + target + ": " + e.Message, "EMail");
            }
        }
    }
}
