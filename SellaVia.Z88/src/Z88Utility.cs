/*
 * Provides comparers that use a tolerance for 2D points, Z88Node coordinates and doubles, each
 * defaulting to 0.0001. The point comparers order by x, then by y, and treat coordinates that lie
 * within the tolerance as equal.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using GeoLib;


namespace SellaVia.Z88
{
    /// <summary>
    /// 2次元点座標の比較用
    /// </summary>
    public class PointLeftToRightThenBoottomToTop : IComparer<C2DPoint>
    {
        // 要素なしの比較クラス

        public int Compare(C2DPoint A, C2DPoint B) {
            double e = 0.0001;
            // A true result from == returns 0 at once. Otherwise x decides, unless the two x
            // values differ by less than e, in which case y decides. For example, (1.00005, 2)
            // against (1, 3) is compared by y and returns -1.
            if (A == B) {
                return 0;
            } else if (Math.Abs(A.x - B.x) < e) {
                if (Math.Abs(A.y - B.y) < e) {
                    return 0;
                } else {
                    if (A.y > B.y) return 1;
                    else return -1;
                }
            } else {
                if (A.x > B.x) return 1;
                else return -1;
            }
        }

    }

    /// <summary>
    /// double比較用
    /// </summary>
    public class mydoubleCompare : IEqualityComparer<double>
    {
        private double eps = 0.0001;

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        private mydoubleCompare() { }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dE">許容誤差</param>
        public mydoubleCompare(double dE) {
            eps = dE;
        }

        public bool Equals(double A, double B) {
            // The test is strictly less than eps, so with eps 0.0001, 1.0 and 1.00005 are equal,
            // while 1.0 and 1.0002 are not.
            if (Math.Abs(A - B) < eps) return true;
            else                       return false;
        }
        /// <summary>
        /// Returning 0 for every value puts all keys in one hash bucket, so hashed collections fall
        /// back to calling Equals on each item.
        /// </summary>
        public int GetHashCode(double A) {
            // 許容誤差内で等しい値は同じハッシュ値でなければならない
            return 0;
        }
    }

    /// <summary>
    /// Z88Node点座標の比較用
    /// </summary>
    public class NodeLeftToRightThenBoottomToTop : IComparer<Z88Node>
    {
        // 要素なしの比較クラス

        public int Compare(Z88Node A, Z88Node B) {
            // Uses the same ordering as the C2DPoint comparer, applied to the node's X and Y
            // properties.
            double e = 0.0001;
            if (A == B) {
                return 0;
            } else if (Math.Abs(A.X - B.X) < e) {
                if (Math.Abs(A.Y - B.Y) < e) {
                    return 0;
                } else {
                    if (A.Y > B.Y) return 1;
                    else return -1;
                }
            } else {
                if (A.X > B.X) return 1;
                else return -1;
            }
        }

    }
}
