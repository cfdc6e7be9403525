/*
 * Holds one named concrete grade with its modulus and its cube and cylinder strengths, each stored
 * as an N/mm2 quantity, and works out the design bond strength Fbd from the cylinder strength
 * once, in the constructor. Equality rests on the name and the modulus, and the hash on the name
 * alone, so equal instances always share a hash.
 */
namespace OBDETIA.Project
{
    using System;
    using SellaVia.Measurement;
    using OBDETIA.Contracts;

    /// <summary>
    /// コンクリート強度データベース
    /// </summary>
    [Serializable]
    class Concrete : IConcrete
    {
        /// <summary>
        /// Material factor that divides the bond strength in SetValues; no member changes it.
        /// </summary>
        private double gammaC = 1.5;
        private double m_gamma = 25;

        /// <summary>
        /// コンクリート強度
        /// </summary>
        /// <param name="name"></param>
        /// <param name="emodul"></param>
        /// <param name="fckCyl"></param>
        /// <param name="fckCube"></param>
        public Concrete(string name, double emodul, double fckCyl, double fckCube)
        {
            this.Name = name;
            this.EModul = Distributedload.Create(emodul, Distributedload.N_mm2);
            this.FckCube = Distributedload.Create(fckCube, Distributedload.N_mm2);
            this.FckCyl = Distributedload.Create(fckCyl, Distributedload.N_mm2);
            // Fbd is computed only here, and SetValues reads FckCyl, so it must run after FckCyl
            // is set.
            this.SetValues();
        }

        /// <summary>
        /// Ｅｃ
        /// </summary>
        public Distributedload EModul { get; private set; }
        /// <summary>
        /// コンクリート名
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// Ｆｃｋ（キューブ）
        /// </summary>
        public Distributedload FckCube { get; private set; }
        /// <summary>
        /// Ｆｃｋ（円柱）
        /// </summary>
        public Distributedload FckCyl { get; private set; }
        /// <summary>
        /// Ｆｂｄ
        /// </summary>
        public Distributedload Fbd { get; private set; }
        /// <summary>
        /// コンクリートガンマ
        /// </summary>
        public double Gamma
        {
            get { return this.m_gamma; }
            set
            {
                if (value != this.m_gamma)
                {
                    this.m_gamma = value;
                }
            }
        }

        public override string ToString()
        {
            return this.Name;
        }

        public override bool Equals(object obj)
        {
            var c = obj as Concrete;
            if (c == null) return false;

            // Moduli are compared in N/mm2 within 0.001 rather than exactly; FckCube, FckCyl and
            // Gamma take no part in equality.
            return (this.Name == c.Name && Math.Abs(this.EModul.Value(Distributedload.N_mm2) - c.EModul.Value(Distributedload.N_mm2)) < 0.001);
        }

        public override int GetHashCode()
        {
            return this.Name == null ? 0 : this.Name.GetHashCode();
        }

        private void SetValues()
        {
            // Read in MN/m2, which equals N/mm2, so the thresholds of 50 and 60 below are in
            // N/mm2.
            var fck = this.FckCyl.Value(Distributedload.MN_m2);
            // fckb is used only in the branch for fck above 50; for example, fck 55 gives fckb 63.
            var fckb = fck + 8;

            // Fbd算出は設計編59ページ
            float Fbk = 0.0f;
            // 圧縮強度が50MPa以下のとき
            if (fck <= 50.001)
            {
                // Example: fck 30 gives 0.3 × 30^(2/3) ≈ 2.897.
                Fbk = Convert.ToSingle(0.3 * System.Math.Pow(fck, 2.0 / 3.0));
            }
            // 圧縮強度が50MPaを超えるとき
            else
            {
                // fckb / 10 is a double division, so fck 55 gives 2.12 × ln 7.3 ≈ 4.214.
                Fbk = Convert.ToSingle(2.12 * System.Math.Log(1 + (fckb / 10)));
            }

            // 下限値を設定
            float fbk_value = 0.7f * Fbk;
            // 上限値を設定
            float fb0k_value = 1.3f * Fbk;
            // 高強度コンクリートに対しては補正する
            // その値は文献C16（鉄筋のコンクリートへの定着に対する研究）
            // に提案されている評価値を用いる
            // ただし，1.3 σBKは通常評価値を示す。
            if (fck > 59.9999) fbk_value = (float)3.05;

            // コンクリートの材料係数で除したもの（単位：N/mm2）
            var d = Math.Round(2.25 * fbk_value / gammaC, 2);
            // Fbd = round(2.25 × 0.7 × Fbk / 1.5, 2), except that from fck just under 60 upward
            // 3.05 replaces 0.7 × Fbk; for fck 30, 0.7 × 2.897 ≈ 2.028 and 2.25 × 2.028 / 1.5 ≈
            // 3.04 N/mm2.
            this.Fbd = Distributedload.Create(d, Distributedload.N_mm2);
        }
    }

}
