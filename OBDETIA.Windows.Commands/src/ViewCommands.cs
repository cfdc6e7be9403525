using System.Windows.Input;

namespace OBDETIA.Windows.Commands
{
    /// <summary>
    /// The commands of the client page's layout (bound in ClientPage.xaml).
    /// </summary>
    public static class ViewCommands
    {
        public static readonly RoutedUICommand ShowProjectExplorer = new RoutedUICommand("Project explorer", "ShowProjectExplorer", typeof(ViewCommands));
        public static readonly RoutedUICommand ShowProject = new RoutedUICommand("Project", "ShowProject", typeof(ViewCommands));
        public static readonly RoutedUICommand ResetLayout = new RoutedUICommand("Reset layout", "ResetLayout", typeof(ViewCommands));
    }
}
