/*
 * Calculation results, held by IPosition.Results and passed to
 * ICalculationCalculatedListener.OnCalculated: input and output text, validation messages,
 * load-combination lists, and force lists and invalid-point flags per anchor and spacer bolt.
 */
using System.Collections.Generic;
using System.ComponentModel;
using SellaVia.Data;
using SellaVia.Measurement;

namespace OBDETIA.Contracts
{
    public interface IResults : INotifyPropertyChanged, IDataXMLValues
    {
        string Output { get; set; }

        string Input { get; set; }

        IList<IValidationMessage> MessageList { get; set; }

        /// <summary>
        /// clears the results
        /// </summary>
        void Clear();

        /// <summary>
        /// Messages go in as a type, an EValidationMessageID and text, while each stored
        /// IValidationMessage exposes its ID only as an int.
        /// </summary>
        void AddMsg(EValidationMessageType type, EValidationMessageID id, string messageString);

        void RemoveMsg(EValidationMessageType type, EValidationMessageID id, string messageString);

        void RemoveMsg(EValidationMessageType type, EValidationMessageID id);

        IList<ILoadCombination> OBDETIALoadCombiList { get; set; }

        IList<ILoadCombination> SpacerBoltLoadCombiList { get; set; }

        /// <summary>
        /// The six force lists and six InvalidPt flags use the suffixes L, R, TL, TR, BL and BR,
        /// like IPosition's FPAnchor and SpacerBolt properties.
        /// </summary>
        IList<IMeasurementProperty<Pointload>> FPAnchorForcesL { get; set; }

        IList<IMeasurementProperty<Pointload>> FPAnchorForcesR { get; set; }

        IList<IMeasurementProperty<Pointload>> SpacerBoltForcesTL { get; set; }

        IList<IMeasurementProperty<Pointload>> SpacerBoltForcesTR { get; set; }
        IList<IMeasurementProperty<Pointload>> SpacerBoltForcesBL { get; set; }

        IList<IMeasurementProperty<Pointload>> SpacerBoltForcesBR { get; set; }

        bool InvalidPt_FPAL { get; set; }

        bool InvalidPt_FPAR { get; set; }

        bool InvalidPt_DSTL { get; set; }

        bool InvalidPt_DSTR { get; set; }

        bool InvalidPt_DSBL { get; set; }

        bool InvalidPt_DSBR { get; set; }
    }
}
