using WindDIN1055_4_2005_03;

namespace WindDIN1055.Contract
{
    /// <summary>
    /// Prints the inputs and results of a wind load calculation.
    /// </summary>
    public interface IPrinting
    {
        void print(WindOnVerticalWall wind);
    }
}
