/*
 * Tests the registry's config handlers and the running registry. Each handler turns one section of
 * Data/registry.config, found beside the test assembly, into a list of service, control or plug-in
 * references. Unknown elements and missing attributes are expected to throw. The registry is taken
 * from ApplicationServices. It is given a measurement service and a plus service, and the tests
 * check listener notification on unit changes and that the plus service stays locked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using OBDETIA.Contracts;
using OBDETIA.PlugIn;
using OBDETIA.Services;
using SellaVia.Common;
using SellaVia.Measurement;
using Xunit;

namespace OBDETIA.Tests
{
    /// <summary>
    /// The plug-in entry in registry.config is expected to yield this type, named by this
    /// attribute.
    /// </summary>
    [PlugInName("Test plug-in")]
    public class TestPlugIn : IPlugIn
    {
        public void Activate(IApplicationServices services) { }
        public void DeActivate() { }
    }

    public class RegistryTests
    {
        /// <summary>
        /// Records each notification as "property=symbol", so the order and the units of the calls
        /// can be checked in one comparison.
        /// </summary>
        private class UnitListener : IMeasurementServiceListener
        {
            public List<string> Changes = new List<string>();
            public void OnMeasurementUnitChanged(object sender, string propertyName, MeasurementUnit unit)
            {
                Changes.Add(propertyName + "=" + unit.Symbol);
            }
        }

        private static XmlNode Section(string name)
        {
            XmlDocument config = new XmlDocument();
            // CodeBase is a URI; LocalPath makes it a file path, so the config is looked for
            // beside the built test assembly and not in the working directory.
            config.Load(Path.Combine(Path.GetDirectoryName(new Uri(typeof(RegistryTests).Assembly.CodeBase).LocalPath), "Data", "registry.config"));
            // SelectSingleNode gives null when the section is missing.
            return config.DocumentElement.SelectSingleNode(name);
        }

        private static XmlNode Xml(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc.DocumentElement;
        }

        [Fact]
        public void ConfigSectionsAreParsedIntoReferences()
        {
            // The handlers are called with null parent and context, so they are expected to use
            // only the section node.
            List<ServiceReference> services = (List<ServiceReference>)new ServicesConfigHandler().Create(null, null, Section("Services"));
            Assert.Equal(2, services.Count);
            Assert.Equal("OBDETIA.Project", services[0].AssemblyName);
            Assert.Equal("OBDETIA.Project.ViewControllerFactory", services[0].ImplementationTypename);
            Assert.True(services[0].Batch);
            Assert.Equal(0, services[0].MaximalRuntimeLevel);
            Assert.False(services[1].Batch);
            Assert.Equal(1, services[1].MaximalRuntimeLevel);

            List<ControlReference> controls = (List<ControlReference>)new ControlConfigHandler().Create(null, null, Section("Controls"));
            Assert.Equal("SelectAnchorControl", controls.Single().Key);
            Assert.Equal("OBDETIA.Windows.Controls.AnchorSelection", controls[0].ClassName);

            // The plug-in file beside OBDETIA.PlugIn.dll is found; a missing file is left out.
            List<IPlugInProxy> plugIns = (List<IPlugInProxy>)new PlugInConfigHandler().Create(null, null, Section("PlugIns"));
            Assert.Equal("Test plug-in", plugIns.Single().Name);
            Assert.Equal("1", plugIns[0].Id);
            Assert.IsType<TestPlugIn>(plugIns[0].PlugIn);
        }

        [Fact]
        public void BadSectionsThrow()
        {
            // An unknown child element such as factory or button gives ApplicationException, while
            // an entry lacking an attribute the handler reads fails with NullReferenceException.
            Assert.Throws<ApplicationException>(() => new ServicesConfigHandler().Create(null, null,
                Xml("<Services><service type='a' assembly='b' implementationType='c'/><factory/></Services>")));
            Assert.Throws<ApplicationException>(() => new ControlConfigHandler().Create(null, null, Xml("<Controls><button/></Controls>")));
            Assert.Throws<NullReferenceException>(() => new ServicesConfigHandler().Create(null, null,
                Xml("<Services><service type='a' implementationType='c'/></Services>")));
            Assert.Throws<NullReferenceException>(() => new ControlConfigHandler().Create(null, null,
                Xml("<Controls><control Key='k' Class='c'/></Controls>")));
        }

        [Fact]
        public void RegistryAnswersItsServices()
        {
            // The registry object is both the service it answers and the collection that services
            // are added to.
            IApplicationService registry = ApplicationServices.getService<IApplicationService>();
            Assert.NotNull(registry);
            IApplicationServices services = registry;
            services.AddService(new MeasurementServiceFactory().CreateService());
            services.AddService(new PlusService());

            IMeasurementService measurement = ApplicationServices.getService<IMeasurementService>();
            UnitListener listener = new UnitListener();
            // A second attach of the same listener returns false, so it is notified only once per
            // change.
            Assert.True(measurement.attach(listener));
            Assert.False(measurement.attach(listener));
            measurement.MainLinearUnit = Linear.cm;     // unchanged: no notification
            measurement.MainLinearUnit = Linear.mm;
            measurement.MainPointloadUnit = Pointload.N;
            Assert.True(measurement.detach(listener));
            // This change comes after detach, so it must not be recorded; only mm and N are
            // expected.
            measurement.MainLinearUnit = Linear.m;
            Assert.Equal(new[] { "MainLinearUnit=mm", "MainPointloadUnit=N" }, listener.Changes);

            IPlusService plus = ApplicationServices.getService<IPlusService>();
            List<string> changed = new List<string>();
            plus.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            // The plus service should stay locked: the string is rejected, Enabled does not turn
            // on, and no change is reported.
            Assert.False(plus.WillUnlock("OBDETIA-Plus"));
            Assert.False(plus.CheckPasswort("OBDETIA-Plus"));
            plus.Enabled = true;
            Assert.False(plus.Enabled);
            Assert.Empty(changed);
        }
    }
}
