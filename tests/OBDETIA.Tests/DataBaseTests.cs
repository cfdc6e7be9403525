using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using MySqlConnector;
using OBDETIA.Contracts;
using OBDETIA.Data;
using OBDETIA.Project;
using OBDETIA.Services;
using SellaVia.Common;
using SellaVia.Measurement;
using Xunit;

namespace OBDETIA.Tests
{
    /// <summary>
    /// The view controller of a test. Its contract (OBDETIA.Contracts.IViewController) names the WPF DrawingCanvas,
    /// so no class implementing it loads under Mono. The holder implements the framework's base contract and is
    /// handed on as the contract through Unsafe.As: only the base members (Model, Attach, Detach, PropertyChanged)
    /// may be called on it. As the controller does, it tells its views every change of its model.
    /// </summary>
    internal class ModelHolder : SellaVia.Common.IViewController
    {
        private readonly List<IView> m_views = new List<IView>();

        public ModelHolder(IModel model)
        {
            Model = model;
            model.PropertyChanged += (sender, e) => m_views.ToList().ForEach(view => view.ModelPropertyChanged(sender, e));
        }

        public OBDETIA.Contracts.IViewController AsViewController() => Unsafe.As<OBDETIA.Contracts.IViewController>(this);

        public IModel Model { get; set; }
        public bool Enabled { get; set; }
        public void Attach(IView view) { m_views.Add(view); }
        public void Detach(IView view) { m_views.Remove(view); }
        public void Refresh() { }
        public void ModelPropertyChanged(object sender, PropertyChangedEventArgs e) { }
        public event IWorkPlace.WorkPlaceChangedEventHandler WorkPlaceChanged;
        public string WorkPlace { get; set; }
        public string Name => "ModelHolder";
        public void Dispose() { }
        public event PropertyChangedEventHandler PropertyChanged;
    }

    /// <summary>
    /// The registry as a service's load handler sees it, with the test's view controller.
    /// </summary>
    internal class TestRegistry : IApplicationService
    {
        private readonly IApplicationService m_registry;
        private readonly ModelHolder m_viewController;

        public TestRegistry(IApplicationService registry, ModelHolder viewController)
        {
            m_registry = registry;
            m_viewController = viewController;
        }

        public T GetService<T>() where T : class, OBDETIA.Contracts.IService
            => typeof(T) == typeof(OBDETIA.Contracts.IViewController) ? Unsafe.As<T>(m_viewController) : m_registry.GetService<T>();
        public R GetService<T, R>() where T : class, OBDETIA.Contracts.IService, R where R : class => GetService<T>() as R;
        public IApplicationService CreateNewRuntime() => m_registry.CreateNewRuntime();
        public int CurrentRuntime => m_registry.CurrentRuntime;
        public void AddService(SellaVia.Common.IService service) { m_registry.AddService(service); }
        public void AddService(Type serviceType) { m_registry.AddService(serviceType); }
        public SellaVia.Common.IService GetService(Type serviceType) => m_registry.GetService(serviceType);
        public void RemoveService(Type serviceType) { m_registry.RemoveService(serviceType); }
        public string Name => m_registry.Name;
        public void Dispose() { }
        public void OnApplicationServiceLoadFinished(IApplicationService sender) { }
    }

    /// <summary>
    /// The database services as the program registers them (OBDETIA.Data DataBaseService, OBDETIA.Project FactoryService, OBDETIA.Services
    /// DesignCodeService), against the MariaDB server loaded from OBDETIA.Data/sql/OBDETIA.DB.sql.
    /// </summary>
    public class DataBaseTests
    {
        internal static IApplicationService Registry()
        {
            IApplicationService runtime = ApplicationServices.getService<IApplicationService>().CreateNewRuntime();
            IApplicationServices services = runtime;
            services.AddService(new DataBaseServiceFactory().CreateService());
            services.AddService(new FactoryServiceFactory().CreateService());
            services.AddService(new DesignCodeServiceFactory().CreateService());
            services.AddService(new MeasurementServiceFactory().CreateService());
            foreach (var type in new[] { typeof(IDataBaseService), typeof(IFactoryService), typeof(IDesignCodeService) })
                ((OBDETIA.Contracts.IService)services.GetService(type)).OnApplicationServiceLoadFinished(runtime);
            return runtime;
        }

        [Fact]
        public void DesignCodesAndTheirConcretesComeFromTheDatabase()
        {
            IApplicationService registry = Registry();
            IDesignCodeService designCodes = registry.GetService<IDesignCodeService>();

            // Only the design codes with a calculation core are enabled; the others are left out.
            Assert.Equal(new[] { EDesignCode.Classic, EDesignCode.FEM },
                         designCodes.Select(code => code.ID).OrderBy(id => id).ToArray());
            Assert.Null(designCodes[EDesignCode.DiBt]);
            IDesignCode classic = designCodes[EDesignCode.Classic];
            Assert.Equal("Classic", classic.Name);
            Assert.Equal(49, classic.CountryCode);
            Assert.Equal("cm", classic.MainLinearUnit.Symbol);

            // Its disabled concrete (C45/55) is dropped; the values are those of the rows.
            Assert.Equal(new[] { "C25/30", "C30/37", "C35/45" }, classic.Concretes.Select(c => c.Name));
            IConcrete c35 = classic.Concretes.Single(c => c.Name == "C35/45");
            Assert.Equal(new[] { 34000.0, 35.0, 45.0 }, new[] { c35.EModul, c35.FckCyl, c35.FckCube }.Select(v => v[Distributedload.N_mm2]));

            // A design code the database does not hold has no concretes.
            Assert.Empty(registry.GetService<IFactoryService>().createConcretes(EDesignCode.ADC));
        }

        private class NameListener : IVarNameServiceListener
        {
            public readonly List<string> Changed = new List<string>();
            public void OnVarNameChanged(object sender, string propertyName) { Changed.Add(propertyName); }
        }

        [Fact]
        public void VariableNamesFollowTheDesignCodeWithTheDefaultEntryAsFallBack()
        {
            IApplicationService registry = Registry();
            // The position's design code is checked against the program's design-code service.
            IApplicationServices statics = ApplicationServices.getService<IApplicationService>();
            if (ApplicationServices.getService<IDesignCodeService>() == null)
                statics.AddService(registry.GetService<IDesignCodeService>());
            Position position = new Position();
            VarNameService names = (VarNameService)new VarNameServiceFactory().CreateService();
            names.OnApplicationServiceLoadFinished(new TestRegistry(registry, new ModelHolder(position)));
            NameListener listener = new NameListener();
            Assert.True(names.attach(listener));

            // Classic, the default design code, has no names of its own: every variable of the enum list takes the default entry.
            Assert.Equal(EDesignCode.Classic, position.Common.DesignCode);
            Assert.Equal(new[] { "Fh", "Fv", "wd" }, new[] { "Fh", "Fv", "Wd" }.Select(n => names[n].ToString()));
            Assert.Null(names["Mz"]);

            // ETAD, which names Fv and Fh itself, is disabled in the table: the position keeps its code.
            // FEM has no names of its own either: the default entries stay and nothing is told.
            position.Common.DesignCode = EDesignCode.ETAD;
            Assert.Equal(EDesignCode.Classic, position.Common.DesignCode);
            position.Common.DesignCode = EDesignCode.FEM;
            Assert.Equal(new[] { "Fh", "Fv", "wd" }, new[] { "Fh", "Fv", "Wd" }.Select(n => names[n].ToString()));
            Assert.Empty(listener.Changed);
        }

        [Fact]
        public void AnchorAndSpacerBoltReadTheirTables()
        {
            IDataBaseService db = Registry().GetService<IDataBaseService>();
            Position position = new Position();

            // OBDETIA-5 takes its offset Hxv from TAB_STB_GEO (TYP "5") at its load class: alpha = atan(cavity / (hx - Hxv)).
            FPAnchor anchor = (FPAnchor)position.FPAnchorL;
            anchor.OBDETIA_type = EAnchorType.OBDETIA_5;
            anchor.Cavity = 120;
            anchor.LoadFv[Pointload.kN] = 7;
            anchor.LoadGroup[Pointload.kN] = 8;
            Assert.True(anchor.Initialize(ELoadType.StaticLoad, db, 1000));
            double hxv = (double)db.readDataTable("select Hxv_m from TAB_STB_GEO where TYP = '5' AND Laststufe_kN = 8", "g").Rows[0][0];
            Assert.Equal(Math.Atan(120 / (anchor.hx[Linear.mm] - hxv)) * 180 / Math.PI, anchor.Alpha, 9);
            // A user length of 250 mm at cavity 200 is too steep for 40 kN even after the step-up to class 56.
            anchor.IsSpecialLength = true;
            anchor.hx[Linear.mm] = 250;
            anchor.Cavity = 200;
            anchor.LoadFv[Pointload.kN] = 40;
            Assert.False(anchor.Initialize(ELoadType.StaticLoad, db, 1000));
            // Cavity 60 takes up to class 22: class 34 finds no angle, and the user length stays.
            anchor.Cavity = 60;
            anchor.LoadGroup[Pointload.kN] = 0;
            anchor.LoadFv[Pointload.kN] = 30;
            Assert.False(anchor.Initialize(ELoadType.StaticLoad, db, 1000));
            Assert.Equal(250, anchor.hx[Linear.mm], 9);

            SpacerBolt bolt = (SpacerBolt)position.SpacerBoltBL;
            bolt.Type = EHorizontalAnchorType.DS18;
            bolt.Thread = "16";
            bolt.Cavity = 95;     // rounded to 100 in the key
            Assert.True(bolt.CalcDSOrderNo(db));
            Assert.Equal("0250.180.016.100", bolt.orderNo);
            bolt.Thread = "24";
            Assert.False(bolt.CalcDSOrderNo(db));
        }
    }
}
