using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using MySqlConnector;
using OBDETIA.Contracts;
using OBDETIA.Services;
using OBDETIA.ViewModel.Resources;
using SellaVia.Measurement;

namespace OBDETIA.ViewModel
{
    /// <summary>
    /// One row of the bill of materials: an article of a material category (GeneralResource.MatCat1
    /// to MatCat5) and component (ComponentE, ComponentM, ComponentR), with its catalogue order
    /// number and quantity. The static functions list the articles of a position and look up order
    /// numbers in the database (TAB_ORDERNO).
    /// </summary>
    public class BomData
    {
        public BomData(string categorie, string component, string product, string orderNo, int quantity)
        {
            Categorie = categorie;
            Component = component;
            Product = product;
            OrderNo = orderNo;
            Quantity = quantity;
        }

        public string Categorie { get; set; }
        public string Component { get; set; }
        public string Product { get; set; }
        public string OrderNo { get; set; }
        public int Quantity { get; set; }

        /// <summary>
        /// The same article: category, component, product and order number agree; the quantity
        /// does not count.
        /// </summary>
        public bool Equals(BomData other)
        {
            return other != null && Categorie == other.Categorie && Component == other.Component
                && Product == other.Product && OrderNo == other.OrderNo;
        }

        /// <summary>
        /// The articles of one position, each counted once per anchor or spacer bolt and multiplied
        /// by the number of panels (Common.Count); the same article is listed once with its counts
        /// added. I: the OBDETIA anchors as embedded, mounting and support-arm part; II: the spacer
        /// bolts; III: the suction protections (LD); IV: the fixings to the building structure; V: the
        /// fixings to the panel.
        /// </summary>
        public static List<BomData> GetBillOfMaterialData(IPosition pos)
        {
            List<BomData> rows = new List<BomData>();
            IDataBaseService db = ApplicationServices.getService<IDataBaseService>();
            int count = pos.Common.Count;

            foreach (IFPAnchor anchor in new[] { pos.FPAnchorL, pos.FPAnchorR })
            {
                if (anchor.OBDETIA_type == EAnchorType.None)
                    continue;
                // The article keys of the detail catalogue (AddOBDETIA3Tables, AddOBDETIA5Tables): SL30 anchors use the
                // base designation for the mounting and support-arm parts.
                string loadGroup = anchor.LoadGroup[Pointload.kN].ToString("F1", CultureInfo.InvariantCulture);
                string baseName = anchor.ObdetiaStr.Replace("-SL30", "");
                foreach (var part in new[] {
                    new { Component = GeneralResource.ComponentE, Key = string.Format("{0}-E-{1}", anchor.ObdetiaStr, loadGroup) },
                    new { Component = GeneralResource.ComponentM, Key = string.Format("{0}-M-{1}-{2}", baseName, loadGroup, anchor.lb) },
                    new { Component = GeneralResource.ComponentR, Key = string.Format("{0}-R-{1}", baseName, loadGroup) } })
                {
                    string orderNo = "";
                    CalcOBDETIAOrderNo(db, part.Key, ref orderNo);
                    Add(rows, new BomData(GeneralResource.MatCat1, part.Component, part.Key, orderNo, count));
                }
                if (anchor.fixingThread != "")
                {
                    string orderNo = "";
                    CalcFixingOrderNo(db, anchor.fixingThread, ref orderNo);
                    Add(rows, new BomData(GeneralResource.MatCat4, GeneralResource.ComponentR, anchor.fixingThread, orderNo, count));
                }
            }

            foreach (ISpacerBolt bolt in new[] { pos.SpacerBoltTL, pos.SpacerBoltTR, pos.SpacerBoltBL, pos.SpacerBoltBR })
            {
                if (bolt.Type == EHorizontalAnchorType.None)
                    continue;
                string part1 = "", part2 = "", set = bolt.orderNo;
                CalcDSOrderNo(db, bolt, ref part1, ref part2, ref set);
                Add(rows, new BomData(GeneralResource.MatCat2, GeneralResource.ComponentM, bolt.Name, set, count));

                // "LDOnSite" marks a suction protection provided on site: no article.
                if (bolt.LD != "" && bolt.LD != "LDOnSite")
                {
                    string orderNo = bolt.orderNoLD;
                    CalcOBDETIAOrderNo(db, bolt.LD, ref orderNo);
                    Add(rows, new BomData(GeneralResource.MatCat3, GeneralResource.ComponentM, bolt.LD, orderNo, count));
                }
                if (bolt.Fix1 != "")
                {
                    string orderNo = "";
                    CalcFixingOrderNo(db, bolt.Fix1, ref orderNo);
                    Add(rows, new BomData(GeneralResource.MatCat4, GeneralResource.ComponentR, bolt.Fix1, orderNo, count));
                }
                if (bolt.Fix2 != "")
                {
                    // A combined fixing ("HB-BZ-12x65-A4 + US-M12-A4-DIN125 + ...") is ordered by its
                    // first part.
                    string orderNo = "";
                    CalcFixingOrderNo(db, bolt.Fix2.Split('+')[0].Trim(), ref orderNo);
                    Add(rows, new BomData(GeneralResource.MatCat5, GeneralResource.ComponentE, bolt.Fix2, orderNo, count));
                }
            }
            return rows;
        }

        /// <summary>
        /// Order numbers of a spacer bolt: its mounting part (DS-1 bolt, or DS-2 for the DS25
        /// types), its embedded part (DS-3 socket; DS-3-SL30 for DS13_SL30, DS-8 for DS18, DS-5 for the
        /// DS25 types) and the whole set (as SpacerBolt.CalcDSOrderNo finds it). A number the
        /// database does not hold keeps its preset value.
        /// </summary>
        public static void CalcDSOrderNo(IDataBaseService db, ISpacerBolt bolt, ref string mountingPart, ref string embeddedPart, ref string set)
        {
            bool ds25 = bolt.TypeStr.StartsWith("DS-25");
            CalcOBDETIAOrderNo(db, string.Format("DS-{0}-M{1}-{2:0}-A4", ds25 ? 2 : 1, bolt.Thread, bolt.Length), ref mountingPart);
            string socket = bolt.Type == EHorizontalAnchorType.DS13_SL30 ? "DS-3-SL30-M{0}-A4"
                          : bolt.Type == EHorizontalAnchorType.DS18 ? "DS-8-M{0}-A4"
                          : ds25 ? "DS-5-M{0}-A4" : "DS-3-M{0}-A4";
            CalcOBDETIAOrderNo(db, string.Format(socket, bolt.Thread), ref embeddedPart);
            if (bolt.CalcDSOrderNo(db))
                set = bolt.orderNo;
        }

        /// <summary>
        /// The order number of a fixing (e.g. "HB-BZ-12x65-A4"), keyed by its designation.
        /// </summary>
        public static void CalcFixingOrderNo(IDataBaseService db, string fixing, ref string orderNo)
        {
            CalcOBDETIAOrderNo(db, fixing.Trim(), ref orderNo);
        }

        /// <summary>
        /// Fills orderNo with the order number of the article key from the database; the preset
        /// value is the starting value and stays when the database has no row for the key.
        /// </summary>
        public static void CalcOBDETIAOrderNo(IDataBaseService db, string articleKey, ref string orderNo)
        {
            MySqlCommand command = new MySqlCommand("select OrderNo from TAB_ORDERNO where KeyName = @KeyName");
            command.Parameters.AddWithValue("@KeyName", articleKey);
            DataTable table = db.readDataTable(command, "TAB_ORDERNO");
            if (table != null && table.Rows.Count > 0)
                orderNo = (string)table.Rows[0]["OrderNo"];
        }

        private static void Add(List<BomData> rows, BomData row)
        {
            BomData same = rows.Find(r => r.Equals(row));
            if (same != null)
                same.Quantity += row.Quantity;
            else
                rows.Add(row);
        }
    }
}
