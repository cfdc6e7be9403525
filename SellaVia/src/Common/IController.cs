using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace SellaVia.Common
{
    /// <summary>
    /// The data a controller edits; it reports its changes and can be serialized (cloned).
    /// </summary>
    public interface IModel : INotifyPropertyChanged, ISerializable
    {
    }

    /// <summary>
    /// An observer of a controller: it is told every change of the controller's model.
    /// </summary>
    public interface IView
    {
        void ModelPropertyChanged(object sender, PropertyChangedEventArgs e);
    }

    /// <summary>
    /// Holds the current model and passes its changes on to the attached views while enabled.
    /// </summary>
    public interface IController
    {
        IModel Model { get; set; }

        bool Enabled { get; set; }

        void Attach(IView view);

        void Detach(IView view);

        void Refresh();
    }

    /// <summary>
    /// The kind of element being worked on ("Project", "Component", "Position").
    /// </summary>
    public interface IWorkPlace
    {
        delegate void WorkPlaceChangedEventHandler(object sender, EventArgs e);

        event WorkPlaceChangedEventHandler WorkPlaceChanged;

        string WorkPlace { get; set; }
    }

    /// <summary>
    /// The controller service of the application: controller, view of its own model, work place.
    /// </summary>
    public interface IViewController : IController, IView, IWorkPlace, IService, INotifyPropertyChanged
    {
    }
}
