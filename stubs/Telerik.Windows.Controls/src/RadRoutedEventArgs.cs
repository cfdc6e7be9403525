// Stand-in for Telerik UI for WPF: the routed event arguments of the stand-in's Checked, Unchecked
// and HelpRequested events.
using System;
using System.Windows;

namespace Telerik.Windows
{
    public class RadRoutedEventArgs : RoutedEventArgs
    {
        public RadRoutedEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
        }

        protected override void InvokeEventHandler(Delegate genericHandler, object genericTarget)
        {
            EventHandler<RadRoutedEventArgs> handler = genericHandler as EventHandler<RadRoutedEventArgs>;
            if (handler != null)
                handler(genericTarget, this);
            else
                base.InvokeEventHandler(genericHandler, genericTarget);
        }
    }
}
