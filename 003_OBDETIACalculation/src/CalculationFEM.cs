using OBDETIA.Contracts;

namespace OBDETIA.Calculation
{
    /// <summary>
    /// The FEM design code (Z88). Its run joins in a later step; until then Start reports an unsuccessful
    /// run: Results.Input/Output stay empty, an error message says why, and no forces are written.
    /// </summary>
    internal class CalculationFEM : CalculationBase, ICalculationFEM
    {
        public override void Start()
        {
            fireStarted();
            Position.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.OBDETIA_Z88_FAILED, "The FEM calculation (Z88) is not available.");
            isBusy = false;
            fireCalculated();
        }
    }
}
