/*
 * Code-behind that pairs the project input control with ProjectControlViewModel through
 * InputControlBase, and loads its XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;
using OBDETIA.ViewModel;

namespace OBDETIA.Windows.Controls
{
    /// <summary>
    /// Interaktionslogik für ProjectControl.xaml
    /// </summary>
    public partial class ProjectControl : InputControlBase<ProjectControlViewModel>
    {
        public ProjectControl()
        {
            InitializeComponent();
        }
    }
}
