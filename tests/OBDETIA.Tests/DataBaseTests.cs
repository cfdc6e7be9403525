using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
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
    /// The database services as the program registers them (005 DataBaseService, 009 FactoryService, 010
    /// DesignCodeService), against the MariaDB server loaded from 005_OBDETIAData/sql/OBDETIA.DB.sql.
    /// </summary>
    public class DataBaseTests
    {
        internal static IApplicationService Registry()
        {
            IApplicationService runtime = ApplicationServices.getService<IApplicationService>().CreateNewRuntime();
            IApplicationServices services = (IApplicationServices)runtime;
            services.AddService(new DataBaseServiceFactory().CreateService());
            services.AddService(new FactoryServiceFactory().CreateService());
            services.AddService(new DesignCodeServiceFactory().CreateService());
            services.AddService(new MeasurementServiceFactory().CreateService());
            foreach (var type in new[] { typeof(IDataBaseService), typeof(IFactoryService), typeof(IDesignCodeService) })
                ((OBDETIA.Contracts.IService)services.GetService(type)).OnApplicationServiceLoadFinished(runtime);
            return runtime;
        }

        /// <summary>VarNameService's start needs the view controller (WPF); its queries are its own.</summary>
        private class VarNameQueries : VarNameService
        {
            public MySqlCommand Query(string propertyName, EDesignCode designCode) => createVarNameQuery(propertyName, designCode);
        }

        [Fact]
        public void DesignCodesAndTheirConcretesComeFromTheDatabase()
        {
            IApplicationService registry = Registry();
            IDesignCodeService designCodes = registry.GetService<IDesignCodeService>();

            // DiBt is disabled in the table and left out; the others come with their units.
            Assert.Equal(new[] { EDesignCode.ETAD, EDesignCode.NDS, EDesignCode.Classic, EDesignCode.FEM },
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

        [Fact]
        public void VariableNamesFallBackToTheDefaultEntry()
        {
            IDataBaseService db = Registry().GetService<IDataBaseService>();
            VarNameQueries queries = new VarNameQueries();

            MySqlCommand enums = new MySqlCommand("QueryVarEnums") { CommandType = CommandType.StoredProcedure };
            Assert.Equal(new[] { "Fh", "Fv", "Wd" }, db.readDataTable(enums, "TAB_VALUEVARENUM").Rows.Cast<DataRow>().Select(r => r["ID"].ToString()));

            DataTable etad = db.readDataTable(queries.Query("Fv", EDesignCode.ETAD), "TAB_VARNAMES");
            Assert.Equal("TAB_VARNAMES", etad.TableName);
            Assert.Equal(new object[] { "Fv", "N", "Ed" }, etad.Rows[0].ItemArray);
            // NDS has no entry of its own: empty, so the service reads the default (design code 0).
            Assert.Equal(0, db.readDataTable(queries.Query("Wd", EDesignCode.NDS), "TAB_VARNAMES").Rows.Count);
            Assert.Equal(new object[] { "Wd", "w", "d" }, db.readDataTable(queries.Query("Wd", default(EDesignCode)), "TAB_VARNAMES").Rows[0].ItemArray);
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
