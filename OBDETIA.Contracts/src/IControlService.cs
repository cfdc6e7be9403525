/*
 * Service that exposes a single WPF UserControl through SelectAnchorControl.
 */
using SellaVia.Common;
using System.Windows.Controls;

namespace OBDETIA.Contracts {
    public interface IControlService : IService
    {
        UserControl SelectAnchorControl { get; }
    }
}
