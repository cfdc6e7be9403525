/*
 * Once the container finishes loading, reads the "Controls" configuration section and creates one
 * WPF content control per entry, stored by key. The PositionChangeRequestDialog entry is kept as a
 * reference and not instantiated. At that point it also takes the view controller and data-element
 * service from the container. SelectAnchorControl reads the control stored under its key.
 */
namespace OBDETIA.Services
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Reflection;

    using OBDETIA.Contracts;

    public class ControlService : IControlService
    {
        private IViewController m_viewController = null;

        private ControlReference m_positionChangeControlReference = null;

        public ControlService()
        {
            Values = new Dictionary<string, System.Windows.Controls.ContentControl>();
        }

        public System.Windows.Controls.UserControl SelectAnchorControl
        {
            // Throws KeyNotFoundException when the configuration had no SelectAnchorControl entry,
            // and InvalidCastException when that control is not a UserControl.
            get => (System.Windows.Controls.UserControl)Values["SelectAnchorControl"];
        }

        private Dictionary<string, System.Windows.Controls.ContentControl> Values 
		{ 
			get; 
			set; 
		}

        #region IControlService Members

        public IViewController ViewController
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return m_viewController;
            }
            set
            {
                if (value != ViewController)
                {
                    m_viewController = value;
                }
            }
        }

        public IDataElementService DataElementService
        {
            get;
            set;
        }


        #endregion

		#region IDisposable Members

		public void Dispose()
        {
            ViewController = null;
        }

		#endregion
		#region IService Members

		/// <summary>
		/// Controls are created before the other services are fetched. Either GetService call
		/// yields null when no such service is registered.
		/// </summary>
		public void OnApplicationServiceLoadFinished(IApplicationService sender)
        {
            loadControls(ConfigurationManager.GetSection("Controls") as IEnumerable<ControlReference>);

            ViewController = sender.GetService<IViewController>();
            DataElementService = sender.GetService<IDataElementService>();
        }

        #endregion
        #region Private Methods

        private void loadControls(IEnumerable<ControlReference> controls)
        {

            if (controls != null)
            {
                // The key comparison is case-sensitive. A repeated key makes Dictionary.Add throw,
                // which ends the handler.
                foreach (ControlReference control in controls)
                    if (string.Equals(control.Key, "PositionChangeRequestDialog")) m_positionChangeControlReference = control;
                    else Values.Add(control.Key, loadControl(control.ClassName, control.AssemblyName));
            }

        }

        /// <summary>
        /// The control type needs a parameterless constructor. A type that is not a ContentControl
        /// yields null, which is stored as is. An unknown class name gives a null type, reported
        /// with an empty type name.
        /// </summary>
        private System.Windows.Controls.ContentControl loadControl(string className, string assemblyName)
        {
            Type type = Assembly.Load(assemblyName).GetType(className);
            string typeName = string.Empty;
            System.Windows.Controls.ContentControl control = null;
            try
            {
                typeName = type.FullName;
                control = Activator.CreateInstance(type) as System.Windows.Controls.ContentControl;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + " by Type " + typeName);
                throw ex;
            }

            return control;
        }

        #endregion

        #region IService Members

        public string Name
        {
            get { return this.GetType().FullName; }
        }

		#endregion
	}
}
