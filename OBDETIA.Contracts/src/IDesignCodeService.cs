using System.Collections.Generic;
using SellaVia.Measurement;

namespace OBDETIA.Contracts
{
    /// <summary>
    /// Settings for one design code, loaded from the database through IDesignCodeFactory.
    /// </summary>
    public interface IDesignCode
    {
        /// <summary>
        /// gets the design code
        /// </summary>
        EDesignCode ID { get; }

        /// <summary>
        /// gets the user-friendly name for ID
        /// </summary>
        string Name { get; }

        /// <summary>
        /// gets the country code for ID
        /// </summary>
        int CountryCode { get; }

        IReadOnlyConcreteCollection Concretes { get; }

        /// <summary>
        /// gets the main-linear unit for ID
        /// </summary>
        MeasurementUnit<Linear> MainLinearUnit { get; }

        /// <summary>
        /// gets the main-pointload for ID
        /// </summary>
        MeasurementUnit<Pointload> MainPointloadUnit { get; }
    }

    /// <summary>
    /// Builds design codes and their concrete grades from an open database connection.
    /// </summary>
    public interface IDesignCodeFactory
    {
        IEnumerable<IDesignCode> createDesignCodes(IDataBaseConnection connection);
        IReadOnlyConcreteCollection createConcretes(IDataBaseConnection connection, EDesignCode designCode);
    }

    /// <summary>
    /// Enumerable over every available design code, and also indexed by EDesignCode.
    /// </summary>
    public interface IDesignCodeService : IService, IEnumerable<IDesignCode>
    {
        /// <summary>
        /// gets the <see cref="IDesignCode"/> for a specific code
        /// </summary>
        /// <param name="designCode">the design-code</param>
        /// <returns>the <see cref="IDesignCode"/> object</returns>
        IDesignCode this[EDesignCode designCode] { get; }
    }
}
