/*
 * The graphic part of an IPosition: a GraphicString plus GetPanelVertexes, which returns WPF
 * Points.
 */
using System.ComponentModel;
using SellaVia.Data;
using System.Collections.Generic;
using System.Windows;

namespace OBDETIA.Contracts
{
    public interface IGraphic : INotifyPropertyChanged, IDataXMLValues
    {
        string GraphicString { get; set; }

        List<Point> GetPanelVertexes();

        bool Equals(IGraphic obj);
    }
}
