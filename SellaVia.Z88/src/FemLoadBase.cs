using System;
using System.Xml.Serialization;
namespace SellaVia.Z88
{
    #region Type of Load Category (Permanent, Temporary)
    /// <summary>
    /// Type of Load definitions
    /// </summary>
#if DUPLICATE_ELOADCAT // built from FemLoadEnums.cs
    public enum ELoadCat { Permanent, Temporary }
#endif
    #endregion

    /// <summary>
    /// abstract base class for all Load derived types
    /// </summary>
    public abstract class FemLoadBase
    {
        // Internal data
        protected string name;
        /// <summary>
        /// The fields live here, but all access goes through the abstract properties, so each
        /// subclass decides what Value returns.
        /// </summary>
        protected string text;
        protected int loadcase;
        protected ELoadCat loadGrp;
        protected EDegreeOfFreedom loadDir;
        /// <summary>
        /// Its meaning depends on the subclass: pressure, dead weight or temperature difference.
        /// </summary>
        protected double value;

        protected FemLoadBase() { }
        #region Properties

        public abstract string Name { get; set; }

        public abstract string Text { get; set; }

        public abstract int Loadcase { get; set; }

        public abstract ELoadCat LoadGrp { get; set; }

        public abstract EDegreeOfFreedom LoadDir { get; set; }

        /// <summary>
        /// Holds the value of the load as double (pressure, dead weight)
        /// </summary>
        public abstract double Value { get; set; }
        #endregion


    }
}
