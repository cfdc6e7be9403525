/*
 * Defines six degrees of freedom with fixed indices 0 to 5 plus Undefined, and three load
 * categories.
 */
namespace SellaVia.Z88
{
    /// <summary>
    /// 自由度
    /// </summary>
    public enum EDegreeOfFreedom
    {
        Ux = 0,
        Uy = 1,
        Uz = 2,
        Rx = 3,
        Ry = 4,
        Rz = 5,
        Undefined = 6,
    }

    /// <summary>
    /// 荷重区分
    /// </summary>
    public enum ELoadCat
    {
        Permanent = 0,
        Variable = 1,
        Additional = 2,
    }
}
