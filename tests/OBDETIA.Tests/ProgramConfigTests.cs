using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using OBDETIA.Services;
using SellaVia.Common;
using Xunit;

namespace OBDETIA.Tests
{
    /// <summary>
    /// The program's own App.config (OBDETIA.Windows), as the registry reads it at start behind the licence check.
    /// </summary>
    public class ProgramConfigTests
    {
        private static XmlNode Section(string name)
        {
            XmlDocument config = new XmlDocument();
            config.Load(Path.Combine(Path.GetDirectoryName(new Uri(typeof(ProgramConfigTests).Assembly.CodeBase).LocalPath), "Data", "OBDETIA.Windows.config"));
            return config.DocumentElement.SelectSingleNode(name);
        }

        [Fact]
        public void EveryConfiguredFactoryCreatesItsService()
        {
            List<ServiceReference> services = (List<ServiceReference>)new ServicesConfigHandler().Create(null, null, Section("Services"));
            // The design-code service is left to the reflection pass, so that it is notified after the factory service.
            Assert.DoesNotContain(services, s => s.KeyTypename == "OBDETIA.Contracts.IDesignCodeService");
            Assert.True(services.FindIndex(s => s.KeyTypename == "OBDETIA.Contracts.IDataBaseService")
                      < services.FindIndex(s => s.KeyTypename == "OBDETIA.Contracts.IFactoryService"));

            // The view controller holds the WPF canvas, which Mono cannot load; every other factory gives a service
            // of the configured type.
            string[] wpf = { "OBDETIA.Contracts.IViewController" };
            foreach (ServiceReference reference in services)
            {
                Type factoryType = Assembly.Load(reference.AssemblyName).GetType(reference.ImplementationTypename);
                Assert.True(factoryType != null, reference.ImplementationTypename);
                if (wpf.Contains(reference.KeyTypename))
                    continue;
                IService service = ((IServiceFactory)Activator.CreateInstance(factoryType)).CreateService();
                Assert.Contains(reference.KeyTypename, service.GetType().GetInterfaces().Select(i => i.FullName));
            }

            // The wind wizard's printing service, named by the appSettings.
            XmlNode settings = Section("appSettings");
            IServiceProvider printing = (IServiceProvider)Activator.CreateInstance(
                settings.SelectSingleNode("add[@key='IPrintingServiceFactory.Assembly']/@value").Value,
                settings.SelectSingleNode("add[@key='IPrintingServiceFactory.Class']/@value").Value).Unwrap();
            Assert.IsAssignableFrom<WindDIN1055.Contract.IPrinting>(printing.GetService(typeof(WindDIN1055.Contract.IPrinting)));
        }
    }
}
