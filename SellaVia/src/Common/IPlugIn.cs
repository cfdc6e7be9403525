using System;

namespace SellaVia.Common
{
    /// <summary>
    /// A plug-in loaded from an outside assembly; it gets the application's services when activated.
    /// </summary>
    public interface IPlugIn
    {
        void Activate(IApplicationServices services);

        void DeActivate();
    }

    /// <summary>
    /// The display name of a plug-in class; without it the class name is shown.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class PlugInNameAttribute : Attribute
    {
        public PlugInNameAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
