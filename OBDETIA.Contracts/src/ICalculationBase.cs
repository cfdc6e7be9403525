/*
 * Contract for a calculation core. Calculate runs on an IPosition, while the check and selection
 * methods take a spacer bolt or an FP anchor and report through bool, int or string returns and
 * out values. ICalculationService exposes the selected core through SelectedCalculationCore and
 * repeats its IsBusy, IsSuccessful, Cancel, Clear and CheckSelection names.
 */
using SellaVia.Measurement;
using System.Collections.Generic;

namespace OBDETIA.Contracts
{
    public interface ICalculationBase : System.ComponentModel.INotifyPropertyChanged
    {
        bool IsBusy { get; }
        bool IsSuccessful { get; }
        void Cancel();
        void Clear();
        void Calculate(IPosition position);
        bool selectHorizontalAnchor(ISpacerBolt spacerBolt);
        string selectFixing(IFPAnchor FPAnchor);
        void CheckSelection();
        void autoselection();
        bool CalculateZopt(IFPAnchor Anchor);
        bool selectLD(ISpacerBolt SpacerBolt);
        List<string>GetSuitableHFVList(IPosition Position, ISpacerBolt spacerBolt);
        bool CheckResistanceValueOfDSSL30(ISpacerBolt SpacerBolt);
        bool CheckResistanceValueOfSocket(ISpacerBolt SpacerBolt);
        bool DruckschraubeDurchstanzNachweisEC(ISpacerBolt SpacerBolt, out double vrdct, out double ved);
        bool DruckschraubeKnickNachweis(ISpacerBolt SpacerBolt, out double Nedbk);
        bool DruckschraubeTeilflaechenpressungNachweis(ISpacerBolt SpacerBolt, out double Nedtfp);
        int IsDSTooCloseToOpening(ISpacerBolt SpacerBolt);
        int IsDSHefTooCloseToOpening(ISpacerBolt SpacerBolt);
        bool IsDSSL30TooCloseToOpening(ISpacerBolt SpacerBolt, double mindist);
        /// <summary>
        /// distOK is an out array, so the implementation must assign it on every normal return,
        /// even when the bool result already decides.
        /// </summary>
        bool IsDSTooCloseToDS(out bool[] distOK);
    }
}
