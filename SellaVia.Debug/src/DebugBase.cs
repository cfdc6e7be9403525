using System.Windows.Forms;

namespace SellaVia.Debug
{
    /// <summary>
    /// Common base of the debug windows.
    /// </summary>
    public class DebugBase : Form
    {
    }
}
