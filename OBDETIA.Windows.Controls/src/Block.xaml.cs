/*
 * Plain user control whose content comes entirely from its XAML.
 */
using System.Windows.Controls;

namespace OBDETIA.Windows.Controls
{
    public partial class Block : UserControl
    {
        public Block()
        {
            InitializeComponent();
        }
    }
}
