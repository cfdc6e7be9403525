/*
 * Builds the contract objects the model is made of, from design codes and concretes to loads,
 * openings, strengthenings, spacer bolts, FP anchors and named measurement properties. IService
 * here resolves to the OBDETIA.Contracts interface, so implementers also handle
 * OnApplicationServiceLoadFinished.
 */
using SellaVia.Common;
using SellaVia.Measurement;
using System.Collections.Generic;

namespace OBDETIA.Contracts
{
    public interface IFactoryService : IService
    {
        #region Factory properties

        IDesignCodeFactory DesignCodeFactory { get; }

        #endregion

        #region Factory methods

        /// <summary>
        /// Unlike DesignCodeFactory's methods, these take no IDataBaseConnection argument.
        /// </summary>
        IEnumerable<IDesignCode> createDesignCodes();
        IReadOnlyConcreteCollection createConcretes(EDesignCode designCode);
        IMeasurementProperty<MeasurementType> createMeasurementProperty<MeasurementType>(string propertyName) where MeasurementType : MeasurementBase, new();
        ILoads createPositionLoads();
        IPointload createHorizontalLoad();
        IPointload createVerticalLoad();
        IWindLoad createWindLoad();
        IOpening createOpening();
        IStrenthening createStrenthening();
        INotifyPropertyChangedList<IOpening> createOpeningList();
        INotifyPropertyChangedList<IStrenthening> createStrentheningList();
        ISpacerBolt createSpacerBolt();
        IFPAnchor createFPAnchor();
        /// <summary>
        /// Takes a name and three doubles; IConcrete's Fbd and Gamma have no parameter here.
        /// </summary>
        IConcrete createConcrete(string Description, double EModul, double FckCyl, double FckCube);

        #endregion
    }
}
