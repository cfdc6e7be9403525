/*
 * Turns the position held in pos2report and a list of bill-of-material rows into report text. One
 * part is a set of plain label strings for the element plan; the other is two forms of the parts
 * list written as flow-document XAML into the shared sb buffer. The label method reads only
 * pos2report and returns seven strings: one heading plus one line for each anchor and spacer bolt.
 * Both parts-list methods first sort the BomData rows into buckets by category (and, in the second
 * form, also by component), merging rows that Equals treats as the same and summing their
 * Quantity. They then pass the buckets row by row to WriteTableBlock. Because they append to sb
 * and return sb.ToString(), the returned text includes whatever sb already held, and each
 * successful call adds another page-breaking Section.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBDETIA.Contracts;
using OBDETIA.ViewModel.Resources;
using SellaVia.Measurement;

namespace OBDETIA.ViewModel
{
   public partial class ReportGenerator: ResultViewModelBase
   {
        #region Public Method

        /// <summary>
        /// Builds the element-plan legend for pos2report as seven strings in a fixed order. First
        /// comes the heading, then the left and right anchors marked ① and ②, then the spacer bolts
        /// top-left, top-right, bottom-left and bottom-right marked ③ to ⑥. Each bolt line joins
        /// the bolt text built in s1 to s4 with the matching LD text built in LDTL to LDBR.
        /// </summary>
        public List<String> GetElementPlanLabelList()
        {
            // The catch only rethrows, so any exception reaches the caller with its original stack
            // trace and no partial list is returned.
            try
            {
                List<String> Rss = new List<String>();

                // The heading joins the Elementplan and Position resource texts and the position
                // Name with single spaces.
                Rss.Add( string.Format("{0} {1} {2}",GeneralResource.Elementplan,GeneralResource.Position, pos2report.Name));

                // The culan texts stay empty unless the anchor type is Culan or CampaCulan; an
                // empty text is later left out of the anchor line entirely.
                string L_culantext = "";
                string R_culantext = "";
                // sz is read in millimetres and formatted with no decimals, so 119.6 mm becomes
                // "sz = 120 mm".
                if (pos2report.FPAnchorL.OBDETIA_type == EAnchorType.Culan || pos2report.FPAnchorL.OBDETIA_type == EAnchorType.CampaCulan)
                    L_culantext = "sz = " + string.Format("{0:0} mm", pos2report.FPAnchorL.sz[Linear.mm]);

                // The right anchor uses the same Culan rule as the left one.
                if (pos2report.FPAnchorR.OBDETIA_type == EAnchorType.Culan || pos2report.FPAnchorR.OBDETIA_type == EAnchorType.CampaCulan)
                    R_culantext = "sz = " + string.Format("{0:0} mm", pos2report.FPAnchorR.sz[Linear.mm]);

                // Bolt text starts as the bolt Name, and only HFV bolts get extra parts. HFV_B is
                // appended unless it is "-" or empty. When the text begins with "HFV-1", an HFV-K
                // part with the load group in kN to one decimal is appended. For example, Name
                // "HFV-1A", HFV_B "B2" and a load group of 12.34 kN give "HFV-1A + B2 +
                // HFV-K-12.3". The decimal separator follows the current culture.
                var s1 = pos2report.SpacerBoltTL.Name;
                if (pos2report.SpacerBoltTL.Type == EHorizontalAnchorType.HFV)
                {
                    if (pos2report.SpacerBoltTL.HFV_B != "-" && pos2report.SpacerBoltTL.HFV_B != "")
                        s1 = s1 + " + " + pos2report.SpacerBoltTL.HFV_B;

                    // The prefix test runs on the already extended text, but the Name comes first,
                    // so only the Name decides it.
                    if (s1.StartsWith("HFV-1"))
                        s1 = s1 + " + " + string.Format("HFV-K-{0:0.0}", pos2report.SpacerBoltTL.LoadGroup[Pointload.kN]);
                }
                

                // The top-right bolt follows the same rules as the top-left one; the top bolts
                // have no doubled form.
                var s2 = pos2report.SpacerBoltTR.Name;
                if (pos2report.SpacerBoltTR.Type == EHorizontalAnchorType.HFV)
                {
                    if (pos2report.SpacerBoltTR.HFV_B != "-" && pos2report.SpacerBoltTR.HFV_B != "")
                        s2 = s2 + " + " + pos2report.SpacerBoltTR.HFV_B;

                    if (s2.StartsWith("HFV-1"))
                        s2 = s2 + " + " + string.Format("HFV-K-{0:0.0}", pos2report.SpacerBoltTR.LoadGroup[Pointload.kN]);
                }

              

                // The bottom-left bolt is built like the top bolts first and may then be replaced
                // below.
                var s3 = pos2report.SpacerBoltBL.Name;
                if (pos2report.SpacerBoltBL.Type == EHorizontalAnchorType.HFV)
                {
                    if (pos2report.SpacerBoltBL.HFV_B != "-" && pos2report.SpacerBoltBL.HFV_B != "")
                        s3 = s3 + " + " + pos2report.SpacerBoltBL.HFV_B;

                    if (s3.StartsWith("HFV-1"))
                        s3 = s3 + " + " + string.Format("HFV-K-{0:0.0}", pos2report.SpacerBoltBL.LoadGroup[Pointload.kN]);

                    // When HFVBL is exactly "HFVx2", the text is rebuilt from scratch rather than
                    // extended, with "2 x " before each part, e.g. "2 x HFV-1A + 2 x B2 + 2 x
                    // HFV-K-12.3". This check sits inside the HFV branch, so the flag has no
                    // effect for other bolt types.
                    if (pos2report.HFVBL == "HFVx2")
                    {
                        s3 = "2 x " + pos2report.SpacerBoltBL.Name;
                        if (pos2report.SpacerBoltBL.HFV_B != "-" && pos2report.SpacerBoltBL.HFV_B != "")
                            s3 = s3 + " + 2 x " + pos2report.SpacerBoltBL.HFV_B;

                        // The prefix test includes the "2 x " just added, so again only the bolt
                        // Name decides it.
                        if (s3.StartsWith("2 x HFV-1"))
                            s3 = s3 + " + 2 x " + string.Format("HFV-K-{0:0.0}", pos2report.SpacerBoltBL.LoadGroup[Pointload.kN]);
                    }
                }
                

                // The bottom-right bolt mirrors the bottom-left one, using the HFVBR flag instead.
                var s4 =pos2report.SpacerBoltBR.Name;
                if (pos2report.SpacerBoltBR.Type == EHorizontalAnchorType.HFV)
                {
                    if (pos2report.SpacerBoltBR.HFV_B != "-" && pos2report.SpacerBoltBR.HFV_B != "")
                        s4 = s4 + " + " + pos2report.SpacerBoltBR.HFV_B;

                    if (s4.StartsWith("HFV-1"))
                        s4 = s4 + " + " + string.Format("HFV-K-{0:0.0}", pos2report.SpacerBoltBR.LoadGroup[Pointload.kN]);

                    if (pos2report.HFVBR == "HFVx2")
                    {
                        s4 = "2 x " + pos2report.SpacerBoltBR.Name;
                        if (pos2report.SpacerBoltBR.HFV_B != "-" && pos2report.SpacerBoltBR.HFV_B != "")
                            s4 = s4 + " + 2 x " + pos2report.SpacerBoltBR.HFV_B;

                        if (s4.StartsWith("2 x HFV-1"))
                            s4 = s4 + " + 2 x " + string.Format("HFV-K-{0:0.0}", pos2report.SpacerBoltBR.LoadGroup[Pointload.kN]);
                    }
                }


                // Each anchor line is built from the circled number, two spaces and NameWithLB.
                // The culan text follows after one space and the fixing thread after " + ", each
                // only when non-empty. A Culan left anchor with a fixing thread thus reads "① -
                // <name> sz = 120 mm + <thread>".
                string s1_1 = string.Format("① -  {0}", pos2report.FPAnchorL.NameWithLB);
                if (L_culantext != "") s1_1 = s1_1 + " " + L_culantext;
                if (pos2report.FPAnchorL.fixingThread != "") s1_1 = s1_1 + " + " + pos2report.FPAnchorL.fixingThread;
                // The right anchor line is built the same way with ② and the right culan text.
                string s2_2 = string.Format("② -  {0}", pos2report.FPAnchorR.NameWithLB);
                if (R_culantext != "") s2_2 = s2_2 + " " + R_culantext;
                if (pos2report.FPAnchorR.fixingThread != "") s2_2 = s2_2 + " + " + pos2report.FPAnchorR.fixingThread;

                // The left anchor goes at index 1 and the right at index 2, directly after the
                // heading.
                Rss.Add(s1_1);
                Rss.Add(s2_2);

                // Spacer Bolt cl1
                string LDTL = "";
                // LD text for the top-left bolt is built when LD is non-empty or the bolt is a
                // Clamp or BigClamp; otherwise it stays empty and the bolt line ends in a trailing
                // space. LD.Length is read before the type test, so LD must not be null.
                if (pos2report.SpacerBoltTL.LD.Length > 0 || pos2report.SpacerBoltTL.Type == EHorizontalAnchorType.Clamp || pos2report.SpacerBoltTL.Type == EHorizontalAnchorType.BigClamp)
                {
                    // Only the exact value "LDOnSite" puts the MatCat3 and LDOnSite resource texts
                    // in front; any other LD value leaves the text starting directly with "+ ".
                    if (pos2report.SpacerBoltTL.LD == "LDOnSite")
                        LDTL = GeneralResource.MatCat3 + " " + GeneralResource.LDOnSite;

                    // Clamps list Fix1 and Fix2, and every other type lists its LD value and Fix2.
                    // For a non-clamp with LD "LDOnSite", the literal LD value therefore follows
                    // the resource texts, e.g. "<MatCat3> <LDOnSite>+ LDOnSite + <Fix2>".
                    if (pos2report.SpacerBoltTL.Type == EHorizontalAnchorType.Clamp || pos2report.SpacerBoltTL.Type == EHorizontalAnchorType.BigClamp)
                        LDTL = LDTL + "+ " + pos2report.SpacerBoltTL.Fix1 + " + " + pos2report.SpacerBoltTL.Fix2;
                    else
                        LDTL = LDTL + "+ " + pos2report.SpacerBoltTL.LD + " + " + pos2report.SpacerBoltTL.Fix2;
                }
                    

                // Spacer Bolt cl2
                string LDTR = "";
                // The top-right LD text follows the same rules as the top-left one.
                if (pos2report.SpacerBoltTR.LD.Length > 0 || pos2report.SpacerBoltTR.Type == EHorizontalAnchorType.Clamp || pos2report.SpacerBoltTR.Type == EHorizontalAnchorType.BigClamp)
                {
                    if (pos2report.SpacerBoltTR.LD == "LDOnSite")
                        LDTR = GeneralResource.MatCat3 + " " + GeneralResource.LDOnSite;

                    if (pos2report.SpacerBoltTR.Type == EHorizontalAnchorType.Clamp || pos2report.SpacerBoltTR.Type == EHorizontalAnchorType.BigClamp)
                        LDTR = LDTR + "+ " + pos2report.SpacerBoltTR.Fix1 + " + " + pos2report.SpacerBoltTR.Fix2;
                    else
                        LDTR = LDTR + "+ " + pos2report.SpacerBoltTR.LD + " + " + pos2report.SpacerBoltTR.Fix2;
                }
                    

                // The bottom-left LD text follows the same rules. It does not look at the HFVx2
                // flag, so a doubled bolt still lists its LD and fixings once.
                string LDBL = "";
                if (pos2report.SpacerBoltBL.LD.Length > 0 || pos2report.SpacerBoltBL.Type == EHorizontalAnchorType.Clamp || pos2report.SpacerBoltBL.Type == EHorizontalAnchorType.BigClamp)
                {
                    if (pos2report.SpacerBoltBL.LD == "LDOnSite")
                        LDBL = GeneralResource.MatCat3 + " " + GeneralResource.LDOnSite;

                    if (pos2report.SpacerBoltBL.Type == EHorizontalAnchorType.Clamp || pos2report.SpacerBoltBL.Type == EHorizontalAnchorType.BigClamp)
                        LDBL = LDBL + "+ " + pos2report.SpacerBoltBL.Fix1 + " + " + pos2report.SpacerBoltBL.Fix2;
                    else
                        LDBL = LDBL + "+ " + pos2report.SpacerBoltBL.LD + " + " + pos2report.SpacerBoltBL.Fix2;
                }

                // The bottom-right LD text follows the same rules.
                string LDBR = "";
                if (pos2report.SpacerBoltBR.LD.Length > 0 || pos2report.SpacerBoltBR.Type == EHorizontalAnchorType.Clamp || pos2report.SpacerBoltBR.Type == EHorizontalAnchorType.BigClamp)
                {
                    if (pos2report.SpacerBoltBR.LD == "LDOnSite")
                        LDBR = GeneralResource.MatCat3 + " " + GeneralResource.LDOnSite;

                    if (pos2report.SpacerBoltBR.Type == EHorizontalAnchorType.Clamp || pos2report.SpacerBoltBR.Type == EHorizontalAnchorType.BigClamp)
                        LDBR = LDBR + "+ " + pos2report.SpacerBoltBR.Fix1 + " + " + pos2report.SpacerBoltBR.Fix2;
                    else
                        LDBR = LDBR + "+ " + pos2report.SpacerBoltBR.LD + " + " + pos2report.SpacerBoltBR.Fix2;

                   
                }

                // Each bolt line joins the bolt text and LD text with one space. For example, s1
                // "HFV-1A" and LDTL "+ L1 + F2" give "③ -  HFV-1A + L1 + F2".
                Rss.Add(string.Format("③ -  {0} {1}", s1,LDTL));
                Rss.Add(string.Format("④ -  {0} {1}", s2,LDTR));
                Rss.Add(string.Format("⑤ -  {0} {1}", s3,LDBL));
                Rss.Add(string.Format("⑥ -  {0} {1}", s4,LDBR));

                        
                // The list holds seven entries when returned, even when a bolt or LD text is
                // empty.
                return Rss;


            }
            catch (Exception)
            {

                throw;
            }
        }

      /// <summary>
      /// Writes the parts list for pos2report as a new page-breaking Section in sb. It contains a
      /// heading, then one three-column table (article, order number, count) per material category,
      /// MatCat1 to MatCat5 in that order. Rows whose Categorie matches none of the five are
      /// ignored, and a category with no rows gets no table. Returns the whole content of sb, or an
      /// empty string if anything throws.
      /// </summary>
      public string getMaterialListText(List<BomData> data)
      {
            try
            {
                // There is one bucket per category, each filled in input order.
                List<BomData> stc1 = new List<BomData>();
                List<BomData> stc2 = new List<BomData>();
                List<BomData> stc3 = new List<BomData>();
                List<BomData> stc4 = new List<BomData>();
                List<BomData> stc5 = new List<BomData>();

                // A null data list or a null row throws here, and the catch turns that into an
                // empty result.
                for (int i = 0; i < data.Count; i++)
                {
                    // Categorie is compared exactly with the GeneralResource strings, so a row
                    // lands in a bucket only if it carries the same text.
                    if (data[i].Categorie == GeneralResource.MatCat1)
                    {

                        // The first row of a bucket is added directly; each later row is merged
                        // into the first entry that Equals treats as the same, or else appended.
                        if (stc1.Count == 0)
                        {
                            stc1.Add(data[i]);

                        }
                        else
                        {
                            bool found = false;

                            foreach (BomData v in stc1)
                            {
                                if (data[i].Equals(v))
                                {
                                    // The quantity is summed into the BomData object already in
                                    // the bucket, which is the caller's own object, so merging
                                    // changes the input rows; the duplicate is then dropped. With
                                    // rows A(2), B(1), A(3) where both A rows are equal, the
                                    // bucket ends as A(5), B(1).
                                    v.Quantity = v.Quantity + data[i].Quantity;
                                    found = true;
                                    break;
                                }

                            }
                            if (!found)
                                stc1.Add(data[i]);
                        }
                    }
                    else if (data[i].Categorie == GeneralResource.MatCat2)
                    {

                        // MatCat2 to MatCat5 use the same add-or-merge steps, each on its own
                        // bucket.
                        if (stc2.Count == 0)
                        {
                            stc2.Add(data[i]);

                        }
                        else
                        {
                            bool found = false;

                            foreach (BomData v in stc2)
                            {
                                if (data[i].Equals(v))
                                {
                                    v.Quantity = v.Quantity + data[i].Quantity;
                                    found = true;
                                    break;
                                }

                            }
                            if (!found)
                                stc2.Add(data[i]);
                        }
                    }
                    else if (data[i].Categorie == GeneralResource.MatCat3)
                    {

                        if (stc3.Count == 0)
                        {
                            stc3.Add(data[i]);

                        }
                        else
                        {
                            bool found = false;

                            foreach (BomData v in stc3)
                            {
                                if (data[i].Equals(v))
                                {
                                    v.Quantity = v.Quantity + data[i].Quantity;
                                    found = true;
                                    break;
                                }

                            }
                            if (!found)
                                stc3.Add(data[i]);
                        }
                    }
                    else if (data[i].Categorie == GeneralResource.MatCat4)
                    {

                        if (stc4.Count == 0)
                        {
                            stc4.Add(data[i]);

                        }
                        else
                        {
                            bool found = false;

                            foreach (BomData v in stc4)
                            {
                                if (data[i].Equals(v))
                                {
                                    v.Quantity = v.Quantity + data[i].Quantity;
                                    found = true;
                                    break;
                                }

                            }
                            if (!found)
                                stc4.Add(data[i]);
                        }
                    }
                    else if (data[i].Categorie == GeneralResource.MatCat5)
                    {

                        // MatCat5 is the last bucket; a row matching none of the five categories
                        // falls through every branch and is not listed.
                        if (stc5.Count == 0)
                        {
                            stc5.Add(data[i]);

                        }
                        else
                        {
                            bool found = false;

                            foreach (BomData v in stc5)
                            {
                                if (data[i].Equals(v))
                                {
                                    v.Quantity = v.Quantity + data[i].Quantity;
                                    found = true;
                                    break;
                                }

                            }
                            if (!found)
                                stc5.Add(data[i]);
                        }
                    }
                }

                // Colours are passed to WriteTableBlock as names and are shared by all five
                // tables.
                string headerBackgroundColor = "SkyBlue";
                string rowBackgroundColor = "lightgray";
                string HeaderTextColor = "Black";
                string RowTextColor = "Black";

                // The Section is opened before the heading, so the heading and every table of this
                // position start on a new page. It is closed only when no exception occurs first.
                sb.Append("<Section BreakPageBefore=\"true\">");

                // The heading joins the part-list header, the Position resource and the position
                // name with spaces.
                WriteFTextBlock(GeneralResource.PartlistHeader + " " + GeneralResource.Position + " " + pos2report.Name, null, false);
                
                // headers and colWidth2 are shared by every category table.
                List<string> headers = new List<string>() { GeneralResource.ArticleName, GeneralResource.OrderNo, GeneralResource.NumberShort };
                List<int> colWidth2 = new List<int>() { 0, 100, 50 };
                // labels is reused for each category and cleared after each table, so a table only
                // gets the rows of its own category.
                List<List<string>> labels = new List<List<string>>();

                string title1 = GeneralResource.MatCat1;
                foreach (BomData b in stc1)
                {
                    // Each row holds Product, OrderNo and the merged Quantity as text, matching
                    // the three headers.
                    List<string> sl = new List<string>();
                    
                    sl.Add(b.Product);
                    sl.Add(b.OrderNo);
                    sl.Add(b.Quantity.ToString());
                    labels.Add(sl);
                }
                // WriteTableBlock is called only for non-empty categories. Apart from the title
                // and rows, the arguments are the same for every category.
                if (labels.Count > 0)
                    WriteTableBlock(3, title1, headers, labels,
                    headerBackgroundColor, rowBackgroundColor, HeaderTextColor, RowTextColor, true,
                    colWidth2, null, "Center", "Right", "Left",
                    null, null, false,
                    "0,5");

                labels.Clear();
                title1 = GeneralResource.MatCat2;

                foreach (BomData b in stc2)
                {
                    List<string> sl = new List<string>();
                    
                    sl.Add(b.Product);
                    sl.Add(b.OrderNo);
                    sl.Add(b.Quantity.ToString());
                    labels.Add(sl);
                }
                if (labels.Count > 0)
                    WriteTableBlock(3, title1, headers, labels,
                    headerBackgroundColor, rowBackgroundColor, HeaderTextColor, RowTextColor, true,
                    colWidth2, null, "Center", "Right", "Left",
                    null, null, false,
                    "0,5");

                labels.Clear();
                title1 = GeneralResource.MatCat3;

                foreach (BomData b in stc3)
                {
                    List<string> sl = new List<string>();
                   
                    sl.Add(b.Product);
                    sl.Add(b.OrderNo);
                    sl.Add(b.Quantity.ToString());
                    labels.Add(sl);
                }
                if (labels.Count > 0)
                    WriteTableBlock(3, title1, headers, labels,
                    headerBackgroundColor, rowBackgroundColor, HeaderTextColor, RowTextColor, true,
                    colWidth2, null, "Center", "Right", "Left",
                    null, null, false,
                    "0,5");
                labels.Clear();
                title1 = GeneralResource.MatCat4;

                foreach (BomData b in stc4)
                {
                    List<string> sl = new List<string>();

                    sl.Add(b.Product);
                    sl.Add(b.OrderNo);
                    sl.Add(b.Quantity.ToString());
                    labels.Add(sl);
                }
                if (labels.Count > 0)
                    WriteTableBlock(3, title1, headers, labels,
                    headerBackgroundColor, rowBackgroundColor, HeaderTextColor, RowTextColor, true,
                    colWidth2, null, "Center", "Right", "Left",
                    null, null, false,
                    "0,5");

                labels.Clear();
                title1 = GeneralResource.MatCat5;

                foreach (BomData b in stc5)
                {
                    List<string> sl = new List<string>();
                    
                    sl.Add(b.Product);
                    sl.Add(b.OrderNo);
                    sl.Add(b.Quantity.ToString());
                    labels.Add(sl);
                }
                if (labels.Count > 0)
                    WriteTableBlock(3, title1, headers, labels,
                    headerBackgroundColor, rowBackgroundColor, HeaderTextColor, RowTextColor, true,
                    colWidth2, null, "Center", "Right", "Left",
                    null, null, false,
                    "0,5");

                labels.Clear();


                // The closing tag pairs with the Section opened above and is written after all
                // five categories.
                sb.Append("</Section>");
                // sb is a member, not a local, so the returned string also contains any text
                // appended to sb before this call.
                return sb.ToString();


            }
            catch (Exception)
            {

                // On failure an empty string is returned instead of an exception. Text already
                // appended to sb, such as an opened but unclosed Section, stays in the buffer.
                return "";
            }
        }

      /// <summary>
      /// Writes a compact parts list as a single nine-column table inside a Section, Paragraph and
      /// Figure. Only categories MatCat1 to MatCat3 are used, each split by Component into E, M and
      /// R buckets; rows of other categories or components are ignored. The three component buckets
      /// appear side by side under column groups headed by the component names, and the categories
      /// follow one another as blocks of rows.
      /// </summary>
      public string getMaterialListText2(List<BomData> data)
      {
            try
            {
                // Nine buckets, one per category and component, are filled in input order with the
                // same add-or-merge rule as getMaterialListText, so the Quantity of the input rows
                // is changed here too.
                List<BomData> c1e = new List<BomData>();
                List<BomData> c1m = new List<BomData>();
                List<BomData> c1r = new List<BomData>();

                List<BomData> c2e = new List<BomData>();
                List<BomData> c2m = new List<BomData>();
                List<BomData> c2r = new List<BomData>();

                List<BomData> c3e = new List<BomData>();
                List<BomData> c3m = new List<BomData>();
                List<BomData> c3r = new List<BomData>();

                // As in the first variant, a null list or null row throws and ends in the catch
                // with an empty result.
                for (int i = 0; i < data.Count; i++)
                {
                    // A row needs a matching Categorie and then a matching Component; the
                    // component test is only reached for the first three categories.
                    if (data[i].Categorie == GeneralResource.MatCat1)
                    {

                        // Duplicates are merged only within one category and component bucket, so
                        // equal items under different components stay in separate buckets.
                        if (data[i].Component == GeneralResource.ComponentE)
                        {
                            if (c1e.Count == 0)
                            {
                                c1e.Add(data[i]);

                            }
                            else
                            {
                                bool found = false;

                                foreach (BomData v in c1e)
                                {
                                    if (data[i].Equals(v))
                                    {
                                        v.Quantity = v.Quantity + data[i].Quantity;
                                        found = true;
                                        break;
                                    }

                                }
                                if (!found)
                                    c1e.Add(data[i]);
                            }
                        }
                        else if (data[i].Component == GeneralResource.ComponentM)
                        {
                            if (c1m.Count == 0)
                            {
                                c1m.Add(data[i]);

                            }
                            else
                            {
                                bool found = false;

                                foreach (BomData v in c1m)
                                {
                                    if (data[i].Equals(v))
                                    {
                                        v.Quantity = v.Quantity + data[i].Quantity;
                                        found = true;
                                        break;
                                    }

                                }
                                if (!found)
                                    c1m.Add(data[i]);
                            }
                        }
                        else if (data[i].Component == GeneralResource.ComponentR)
                        {
                            if (c1r.Count == 0)
                            {
                                c1r.Add(data[i]);

                            }
                            else
                            {
                                bool found = false;

                                foreach (BomData v in c1r)
                                {
                                    if (data[i].Equals(v))
                                    {
                                        v.Quantity = v.Quantity + data[i].Quantity;
                                        found = true;
                                        break;
                                    }

                                }
                                if (!found)
                                    c1r.Add(data[i]);
                            }
                        }

                    }
                    else if (data[i].Categorie == GeneralResource.MatCat2)
                    {

                        if (data[i].Component == GeneralResource.ComponentE)
                        {
                            if (c2e.Count == 0)
                            {
                                c2e.Add(data[i]);

                            }
                            else
                            {
                                bool found = false;

                                foreach (BomData v in c2e)
                                {
                                    if (data[i].Equals(v))
                                    {
                                        v.Quantity = v.Quantity + data[i].Quantity;
                                        found = true;
                                        break;
                                    }

                                }
                                if (!found)
                                    c2e.Add(data[i]);
                            }
                        }
                        else if (data[i].Component == GeneralResource.ComponentM)
                        {
                            if (c2m.Count == 0)
                            {
                                c2m.Add(data[i]);

                            }
                            else
                            {
                                bool found = false;

                                foreach (BomData v in c2m)
                                {
                                    if (data[i].Equals(v))
                                    {
                                        v.Quantity = v.Quantity + data[i].Quantity;
                                        found = true;
                                        break;
                                    }

                                }
                                if (!found)
                                    c2m.Add(data[i]);
                            }
                        }
                        else if (data[i].Component == GeneralResource.ComponentR)
                        {
                            if (c2r.Count == 0)
                            {
                                c2r.Add(data[i]);

                            }
                            else
                            {
                                bool found = false;

                                foreach (BomData v in c2r)
                                {
                                    if (data[i].Equals(v))
                                    {
                                        v.Quantity = v.Quantity + data[i].Quantity;
                                        found = true;
                                        break;
                                    }

                                }
                                if (!found)
                                    c2r.Add(data[i]);
                            }
                        }

                    }
                    else if (data[i].Categorie == GeneralResource.MatCat3)
                    {

                        if (data[i].Component == GeneralResource.ComponentE)
                        {
                            if (c3e.Count == 0)
                            {
                                c3e.Add(data[i]);

                            }
                            else
                            {
                                bool found = false;

                                foreach (BomData v in c3e)
                                {
                                    if (data[i].Equals(v))
                                    {
                                        v.Quantity = v.Quantity + data[i].Quantity;
                                        found = true;
                                        break;
                                    }

                                }
                                if (!found)
                                    c3e.Add(data[i]);
                            }
                        }
                        else if (data[i].Component == GeneralResource.ComponentM)
                        {
                            if (c3m.Count == 0)
                            {
                                c3m.Add(data[i]);

                            }
                            else
                            {
                                bool found = false;

                                foreach (BomData v in c3m)
                                {
                                    if (data[i].Equals(v))
                                    {
                                        v.Quantity = v.Quantity + data[i].Quantity;
                                        found = true;
                                        break;
                                    }

                                }
                                if (!found)
                                    c3m.Add(data[i]);
                            }
                        }
                        else if (data[i].Component == GeneralResource.ComponentR)
                        {
                            if (c3r.Count == 0)
                            {
                                c3r.Add(data[i]);

                            }
                            else
                            {
                                bool found = false;

                                foreach (BomData v in c3r)
                                {
                                    if (data[i].Equals(v))
                                    {
                                        v.Quantity = v.Quantity + data[i].Quantity;
                                        found = true;
                                        break;
                                    }

                                }
                                if (!found)
                                    c3r.Add(data[i]);
                            }
                        }
                    }
                }


                string headerBackgroundColor = "SkyBlue";
                string rowBackgroundColor = "lightgray";
                string HeaderTextColor = "Black";
                string RowTextColor = "Black";

                // Tags are appended in nesting order (Section, Paragraph, Figure) and closed in
                // reverse at the end. They are written even when every bucket is empty, which
                // gives an empty figure.
                sb.Append("<Section BreakPageBefore=\"true\">");
                sb.Append("<Paragraph FontSize=\"10\">");
                #region Table4 Spaltenbild

                // The figure is anchored to the top left of the content area; its Width value is
                // passed through as written.
                sb.Append("<Figure HorizontalAnchor=\"ContentLeft\" VerticalAnchor=\"ContentTop\" Width=\"1Content\">");

                // colHeader and colSpan pair each component name with a span of three columns,
                // matching the three header groups below.
                List<string> colHeader = new List<string>() { GeneralResource.ComponentE,GeneralResource.ComponentM,GeneralResource.ComponentR };
                List<int> colSpan = new List<int>() { 3,3,3 };

                List<string> headers = new List<string>() { GeneralResource.ArticleName, GeneralResource.OrderNo, GeneralResource.NumberShort,
                GeneralResource.ArticleName, GeneralResource.OrderNo, GeneralResource.NumberShort,
                GeneralResource.ArticleName, GeneralResource.OrderNo, GeneralResource.NumberShort};
                // There are nine widths, one per column, repeating 120, 78 and 28 for each
                // component group.
                List<int> colWidth2 = new List<int>() { 120, 78, 28,120,78, 28,120, 78, 28 };
                List<List<string>> labels = new List<List<string>>();

                // A category gets as many rows as its largest component bucket holds. For example,
                // if c1e holds 2 items, c1m none and c1r 3, the loop writes 3 rows. Rows 0 and 1
                // carry E and R items, row 2 only the R item, and every M cell is blank.
                int co = Math.Max(c1e.Count, c1m.Count);
                co = Math.Max(c1r.Count, co);
                for (int i =0; i<co;i++)
                {
                    // Every row starts as nine empty strings, so a component that has run out of
                    // items leaves blank cells instead of shifting the other groups left.
                    List<string> sl = new List<string>() { "", "", "", "", "", "", "", "", ""};
                    
                    // Row i takes the i-th item of each component bucket, so items side by side
                    // are linked only by their position in their buckets.
                    if (c1e.Count > i && c1e[i]!=null)
                    {
                        sl[0] = c1e[i].Product;
                        sl[1] = c1e[i].OrderNo;
                        sl[2] = c1e[i].Quantity.ToString();

                    }
                    if (c1m.Count > i && c1m[i] != null)
                    {
                        sl[3] = c1m[i].Product;
                        sl[4] = c1m[i].OrderNo;
                        sl[5] = c1m[i].Quantity.ToString();


                    }
                    if (c1r.Count > i && c1r[i] != null)
                    {
                        sl[6] = c1r[i].Product;
                        sl[7] = c1r[i].OrderNo;
                        sl[8] = c1r[i].Quantity.ToString();

                    }
                    labels.Add(sl);
                }
                // Category 2 rows follow straight after category 1 rows in the same table, with no
                // title or separator row between them.
                co = Math.Max(c2e.Count, c2m.Count);
                co = Math.Max(c2r.Count, co);
                for (int i = 0; i < co; i++)
                {
                    List<string> sl = new List<string>() { "", "", "", "", "", "", "", "", "" };

                    if (c2e.Count > i && c2e[i] != null)
                    {
                        sl[0] = c2e[i].Product;
                        sl[1] = c2e[i].OrderNo;
                        sl[2] = c2e[i].Quantity.ToString();

                    }
                    if (c2m.Count > i && c2m[i] != null)
                    {
                        sl[3] = c2m[i].Product;
                        sl[4] = c2m[i].OrderNo;
                        sl[5] = c2m[i].Quantity.ToString();


                    }
                    if (c2r.Count > i && c2r[i] != null)
                    {
                        sl[6] = c2r[i].Product;
                        sl[7] = c2r[i].OrderNo;
                        sl[8] = c2r[i].Quantity.ToString();

                    }
                    labels.Add(sl);
                }
                // Category 3 rows come last in the table.
                co = Math.Max(c3e.Count, c3m.Count);
                co = Math.Max(c3r.Count, co);
                for (int i = 0; i < co; i++)
                {
                    List<string> sl = new List<string>() { "", "", "", "", "", "", "", "", "" };

                    if (c3e.Count > i && c3e[i] != null)
                    {
                        sl[0] = c3e[i].Product;
                        sl[1] = c3e[i].OrderNo;
                        sl[2] = c3e[i].Quantity.ToString();

                    }
                    if (c3m.Count > i && c3m[i] != null)
                    {
                        sl[3] = c3m[i].Product;
                        sl[4] = c3m[i].OrderNo;
                        sl[5] = c3m[i].Quantity.ToString();


                    }
                    if (c3r.Count > i && c3r[i] != null)
                    {
                        sl[6] = c3r[i].Product;
                        sl[7] = c3r[i].OrderNo;
                        sl[8] = c3r[i].Quantity.ToString();

                    }
                    labels.Add(sl);
                }

                // The table title holds the part-list header, a LineBreak element, the position
                // name passed through ReplaceXAMLSigns, and the Number resource with the count of
                // pos2report.Common in parentheses.
                string title1 = GeneralResource.PartlistHeader + "<LineBreak/> "+ GeneralResource.Position + " " + ReplaceXAMLSigns(pos2report.Name) + " (" + GeneralResource.Number + ": " + pos2report.Common.Count.ToString()+")";

                // The table is written only when at least one row exists; all three alignment
                // arguments are "Center" here.
                if (labels.Count > 0)
                    WriteTableBlock(9, title1, headers, labels,
                    headerBackgroundColor, rowBackgroundColor, HeaderTextColor, RowTextColor, true,
                    colWidth2, null, "Center", "Center", "Center",
                    colHeader, colSpan, false,
                    "0,5");

                labels.Clear();

                // The closing tags are appended after the table, whether or not the table was
                // written.
                sb.Append("</Figure>");

                #endregion

                sb.Append("</Paragraph>");
                sb.Append("</Section>");
                // As in getMaterialListText, the returned string is the whole sb content,
                // including text from earlier calls.
                return sb.ToString();

            }
            catch (Exception)
            {

                // On failure an empty string is returned. Any Section, Paragraph or Figure opening
                // tags already appended stay unclosed in sb.
                return "";
            }
        }
        #endregion

    }
}
