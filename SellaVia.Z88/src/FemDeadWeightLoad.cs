/*
 * Represents a dead-weight load as a subclass of FemLoadBase. The constructors fill the inherited
 * fields, and each overridden property reads or writes one of those fields directly, with no
 * validation or change notification.
 */
namespace SellaVia.Z88
{
    /// <summary>
    /// 固定荷重（自重）
    /// </summary>
    public class FemDeadWeightLoad : FemLoadBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FemDeadWeightLoad()
        {
            // The parameterless form gives a permanent load of 0.0 acting along Uz, with an empty
            // name and text. It does not assign loadcase, so that field keeps whatever the base
            // class leaves in it.
            name    = "";
            text    = "";
            loadGrp = ELoadCat.Permanent;
            loadDir = EDegreeOfFreedom.Uz;
            value   = 0.0;
        }

        public FemDeadWeightLoad(string loadname, string description, int lc, ELoadCat lg, EDegreeOfFreedom dir, double val)
        {
            name    = loadname;
            text    = description;
            loadcase= lc;
            loadGrp = lg;
            loadDir = dir;
            value   = val;
        }

        #region プロパティ

        public override string Name
        {
            get { return name; }
            set { name = value; }
        }

        public override string Text
        {
            get { return text; }
            set { text = value; }
        }

        public override int Loadcase
        {
            get { return loadcase; }
            set { loadcase = value; }
        }

        public override ELoadCat LoadGrp
        {
            get { return loadGrp; }
            set { loadGrp = value; }
        }

        public override EDegreeOfFreedom LoadDir
        {
            get { return loadDir; }
            set { loadDir = value; }
        }

        public override double Value
        {
            get { return value; }
            // The setter needs this.value because inside a setter the bare name value is the
            // incoming argument, not the field.
            set { this.value = value; }
        }

        #endregion

    }
}
