/*
 * Describes a distributed load as a subclass of FemLoadBase. It adds a partial-load flag, an
 * optional list of points and an edge-load flag to the shared name, case, group, direction and
 * value fields. The constructors set everything in one step, and each property is a plain
 * read/write pass-through to its field.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace SellaVia.Z88
{
    /// <summary>
    /// 分布荷重（Type 4 : 負荷要素、Type 12 : 部分分布）
    /// </summary>
    public class FemDistributedload : FemLoadBase
    {
        /// <summary>
        /// 部分荷重か？らデフォルクトはfalse（全面荷重）
        /// </summary>
        protected bool isPartload;

        /// <summary>
        /// 部分荷重に井桁を使うとき使うX,Y座標
        ///（Type 12 : 部分分布要素）
        /// </summary>
        protected List<Point> points;

        /// <summary>
        /// trueなら要素の辺に接する３角形、四角形領域、つまり辺に接している
        /// 要素に対する面荷重になる　
        /// それ以外はfalse
        /// </summary>
        protected bool asEdgeLoad;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FemDistributedload()
        {
            // The default is a full-surface, non-edge, permanent load of 0.0 acting along Uz.
            // Neither points nor loadcase is assigned here.
            name    = "";
            text    = "";
            loadGrp = ELoadCat.Permanent;
            loadDir = EDegreeOfFreedom.Uz;
            isPartload = false;
            value   = 0.0;
            asEdgeLoad = false;
        }
        public FemDistributedload(string loadname, string description, int lc, 
            ELoadCat lg, EDegreeOfFreedom dir, double val,
            bool bPart = false, bool bEdge = false, List<Point> pts = null)
        {
            name    = loadname;
            text    = description;
            loadcase= lc;
            loadGrp = lg;
            loadDir = dir;
            value   = val;
            isPartload = bPart;
            // Points are stored only when the load is partial and a list is supplied. A full load
            // or a null pts leaves points unassigned, so Points can return null. The list is kept
            // by reference, so later changes the caller makes to it show up here.
            if (isPartload && pts != null) {
                points = pts;
            }
            asEdgeLoad = bEdge;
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
            set { this.value = value; }
        }

        public bool IsPartload
        {
            get { return isPartload; }
            set { isPartload = value; }
        }

        /// <summary>
        /// The setter does not check IsPartload, so a full load can still carry points.
        /// </summary>
        public List<Point> Points
        {
            get { return points; }
            set { points = value; }
        }

        public bool AsEdgeLoad
        {
            get { return asEdgeLoad; }
            set { asEdgeLoad = value; }
        }
        #endregion
    }
}
