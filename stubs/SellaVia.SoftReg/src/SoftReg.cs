// Licence stand-in for SellaVia.SoftReg: it always refuses. No licence is ever valid, the remaining
// term is 0 days and every key entered is rejected; no key exists anywhere.
namespace SellaVia.SoftReg
{
    /// <summary>
    /// The licence state of one product.
    /// </summary>
    public interface IHDSoftReg
    {
        /// <summary>True when the product is licensed.</summary>
        bool IsOk { get; }

        /// <summary>Days the licence still runs.</summary>
        int RemainingTerm { get; }

        /// <summary>Checks the licence stored in the settings; true when it is valid.</summary>
        bool CheckFromSettings();

        /// <summary>Checks a key entered by the user and stores it when valid; true when accepted.</summary>
        bool Register(string key);
    }

    public static class SRFactory
    {
        /// <summary>
        /// The licence of the product. The stand-in's licence refuses whatever product and key are given.
        /// </summary>
        public static IHDSoftReg SoftReg(string productId, string key)
        {
            return new RefusingSoftReg();
        }

        private sealed class RefusingSoftReg : IHDSoftReg
        {
            public bool IsOk
            {
                get { return false; }
            }

            public int RemainingTerm
            {
                get { return 0; }
            }

            public bool CheckFromSettings()
            {
                return false;
            }

            public bool Register(string key)
            {
                return false;
            }
        }
    }
}
