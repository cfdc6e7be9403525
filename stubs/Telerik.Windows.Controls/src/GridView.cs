// Stand-in for Telerik UI for WPF: the grid view and its columns on WPF's DataGrid.
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadGridView : DataGrid
    {
    }

    public class GridViewDataColumn : DataGridTextColumn
    {
    }

    public class GridViewComboBoxColumn : DataGridComboBoxColumn
    {
    }
}
