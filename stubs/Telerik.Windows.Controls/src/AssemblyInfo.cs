// Stand-in for Telerik UI for WPF: maps the Telerik XAML namespace to the stand-in's controls.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]
