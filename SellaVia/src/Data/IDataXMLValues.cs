using System;
using System.Xml;

namespace SellaVia.Data
{
    /// <summary>
    /// Data that writes itself as an XML fragment of &lt;name value="..."/&gt; elements and reads it back,
    /// keeping defaults for missing nodes.
    /// </summary>
    public interface IDataXMLValues
    {
        string GetXMLValues();

        void SetXMLValues(XmlNode xmlNode);
    }

    /// <summary>
    /// Handles the selection changes of a <see cref="StructureData"/> tree.
    /// </summary>
    public interface IDataSelectedElementHandling
    {
        void DataSelectedElementChanging(object sender, EventArgs e);

        void DataSelectedElementChanged(object sender, EventArgs e);

        bool IsDialogRequestEnabled { get; set; }
    }

    /// <summary>
    /// Passed with <see cref="StructureData.SelectedElementChanging"/>; a handler sets Handled to cancel the change.
    /// </summary>
    public class HandledEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }
}
