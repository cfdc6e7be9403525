#define DEBUG
using OBDETIA.Contracts;
using OBDETIA.Services;
using SellaVia.Measurement;
using System.Collections.Generic;
using System.Data;

namespace OBDETIA.Project
{
    /// <summary>
    /// A factory class for <see cref="IDesignCode"/> entities.
    /// </summary>
    internal class DesignCodeFactory : IDesignCodeFactory
    {
        /// <summary>
        /// Create a <see cref="DesignCodeFactory"/>
        /// </summary>
        public DesignCodeFactory() { }

        /// <summary>
        /// Get a list of <see cref="IConcrete"/> from a given <see cref="IDesignCode"/>
        /// </summary>
        /// <param name="connection">The <see cref="IDataBaseConnection"/> to allow database communication</param>
        /// <param name="designCode">The <see cref="EDesignCode"/></param>
        /// <returns>An <see cref="IReadOnlyConcreteCollection"/></returns>
        public IReadOnlyConcreteCollection createConcretes(IDataBaseConnection connection, EDesignCode designCode)
        {
            IList<IConcrete> concretes = new List<IConcrete>();
            // The connection is cast to IDataBaseCommandProvider to obtain the query text, so any
            // connection passed in must also implement that interface or the cast throws.
            DataTable dataTable = connection.readDataTable(((IDataBaseCommandProvider)connection).getConcreteQuery(designCode), "concretes");
            // A null table yields an empty collection rather than an exception.
            if (dataTable != null)
                foreach (DataRow row in dataTable.Rows)
                    if ((bool)row["IsEnabled"])
                        concretes.Add(createConcrete(row));
            // The list is wrapped read-only, so callers cannot add or remove concretes.
            return new ReadOnlyConcreteCollection(concretes);
        }

        /// <summary>
        /// Get a list of available <see cref="IDesignCode"/> that are enabled within the connected database
        /// </summary>
        /// <param name="connection">The <see cref="IDataBaseConnection"/> to allow database communication</param>
        /// <returns>An enumearable of <see cref="IDesignCode"/></returns>
        public IEnumerable<IDesignCode> createDesignCodes(IDataBaseConnection connection)
        {
            List<IDesignCode> designCodes = new List<IDesignCode>();
            DataTable dataTable = connection.readDataTable(((IDataBaseCommandProvider)connection).getDesignCodeQuery(), "designCodes");
            if (dataTable != null)
                foreach (DataRow row in dataTable.Rows)
                {
                    // Disabled design codes come back as null and are dropped here.
                    IDesignCode designCode = createDesignCode(connection, row);
                    if (designCode != null) designCodes.Add(designCode);
                }
            return designCodes.AsReadOnly();
        }

        private IDesignCode createDesignCode(IDataBaseConnection connection, DataRow row)
        {
            // Disabled design codes are filtered out before any columns are read or their
            // concretes are queried.
            if (!(bool)row["Enabled"]) return null;
            // The ID column must hold a value that unboxes to the enum's underlying type, and
            // CountryCode must be an int.
            DesignCode designCode = new DesignCode((EDesignCode)row["ID"],
                                                   row["Description"].ToString(),
                                                   (int)row["CountryCode"],
                                                   row["MainLinearUnit"].ToString(),
                                                   row["MainPointLoadUnit"].ToString());
            // Each enabled design code triggers a separate concretes query, one per row.
            designCode.Concretes = createConcretes(connection, designCode.ID);
            return designCode;
        }

        private IConcrete createConcrete(DataRow row)
        {
            IConcrete concrete = new Concrete(row["Description"].ToString(),
                                              (double)row["EModul"],
                                              (double)row["FckCyl"],
                                              (double)row["FckCube"]);
            // This trace is compiled in because DEBUG is defined at the top of this file.
            System.Diagnostics.Debug.WriteLine("Create Concrete: " + concrete + " EModul: " + concrete.EModul + " FckCube: " + concrete.FckCube + " FckCyl: " + concrete.FckCyl);
            return concrete;
        }
    }
}
