namespace SellaVia.Z88
{
    #region 選択した分析タイプ
    /// <summary>
    /// 分析タイプ
    /// </summary>
    public enum EAnalysisType
    {
        /// <summary>
        /// Noselect is 0, so an unset field means no analysis chosen.
        /// </summary>
        Noselect,   // しない

        Linear,     // 線形
        Nonlinear,  // 非線形
        Thermal,    // 温度環境下
        Vibration,  // 振動
    }

    #endregion
}
