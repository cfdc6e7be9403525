/*
 * Provides the XAML-building helpers that report view models share. A single protected
 * StringBuilder receives FlowDocument markup from InitFlowDocument, then a series of Write* calls,
 * then ExitFlowDocument; the derived class parses the finished string. The paragraph, text block
 * and table writers append raw markup, so text passed in must already be valid XAML content, and
 * ReplaceXAMLSigns escapes the reserved characters. Subscript and Superscript return markup
 * instead of appending it, so it can be embedded in text handed to the writers. Callers must keep
 * elements correctly nested, because nothing here checks the markup before it is loaded.
 */
using OBDETIA.Calculation;
using OBDETIA.Contracts;
using OBDETIA.Project;
using OBDETIA.ViewModel;
using OBDETIA.ViewModel.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Xps;
using System.Windows;
using System.Windows.Xps.Packaging;
using OBDETIA.Windows.Commands;
using System.Windows.Controls;
using SellaVia;

namespace OBDETIA.ViewModel
{
    /// <summary>
    /// Base for view models that build report markup; derived classes supply HeaderText and drive
    /// the protected writers below.
    /// </summary>
    public abstract class ResultViewModelBase : ViewModelBase
    {
        /// <summary>
        /// Shared buffer for every writer in this class. It holds one document at a time, since
        /// both InitFlowDocument overloads empty it.
        /// </summary>
        protected StringBuilder sb = new StringBuilder();
        protected double einsKommaNull = 1.0001;

        #region Variables

        #region For Reports

        public abstract string HeaderText
        {
            get;
        }


        #endregion

        #region For Reports

        #region Simple line
        protected void WriteLine()
        {
            WriteLine(string.Empty);
        }

        /// <summary>
        /// writes a simple line with no format informations
        /// </summary>
        /// <param name="text"></param>
        protected void WriteLine(String text)
        {
            // Appends the text and a CRLF with no XAML elements around it, unlike the F-prefixed
            // writers.
            sb.Append(text);
            sb.Append("\r\n");
        }

        protected void Write(String text)
        {
            sb.Append(text);
        }
        #endregion

        #region formatted line(s)
        /// <summary>
        /// writes a formatted line
        /// </summary>
        protected void WriteFLine()
        {
            WriteFLine(string.Empty);
        }
        /// <summary>
        /// writes a formatted line with fontsize 12
        /// </summary>
        /// <param name="text">string</param>
        protected void WriteFLine(string text)
        {
            WriteFLine(text, "Black", false);
        }
        /// <summary>
        /// writes a formatted line with fontsize 12
        /// </summary>
        /// <param name="text">string</param>
        /// <param name="align">string: allowed values are : Left,Right,Justify</param>
        protected void WriteFLine(string text, string align)
        {
            // Black, not bold, at the document font size, with the given alignment and without
            // KeepTogether.
            WriteFLine(text, "Black", false, align, "", false);

        }
        /// <summary>
        /// writes a formatted line with fontsize 12
        /// </summary>
        /// <param name="text">string</param>
        /// <param name="color">string: allowed values are : Black,Blue,Red,Green,Gray</param>
        /// <param name="bold">bool</param>
        protected void WriteFLine(string text, string color, bool bold)
        {
            WriteFLine(text, color, bold, "Left", "",false);

        }
        /// <summary>
        /// writes a formatted line with fontsize 12
        /// </summary>
        /// <param name="text">string</param>
        /// <param name="color">string: allowed values are : Black,Blue,Red,Green,Gray</param>
        /// <param name="bold">bool</param>
        /// <param name="align">string: allowed values are : Left,Right,Justify</param>
        /// <param name="fontsize">string: allowed values are : Unsigned Int</param>
        /// <param name="keeptogether"></param>
        protected void WriteFLine(string text, string color, bool bold, string align = "", string fontzize = "", bool keeptogether = false)
        {

            // Each call emits one complete Paragraph holding one Span. A null or empty align
            // leaves TextAlignment unset so the paragraph inherits it, and keeptogether is
            // formatted as True or False.
            if (align != null && align != "")

                sb.Append(string.Format("<Paragraph TextAlignment=\"{0}\" KeepTogether=\"{1}\">",
                    align, keeptogether));
            else
                sb.Append(string.Format("<Paragraph KeepTogether=\"{0}\">",keeptogether));

            // Without a size the Span takes the FlowDocument's FontSize, e.g. 12 when
            // InitFlowDocument got no size.
            if (fontzize != null && fontzize != "")
                sb.Append(string.Format("<Span Foreground=\"{0}\" FontSize=\"{1}\">", color, fontzize));
            else
                sb.Append(string.Format("<Span Foreground=\"{0}\">", color));

            if (bold) sb.Append("<Bold>");
            // Text goes in unescaped, so it may carry inline markup such as Subscript output, and
            // any literal <, > or & must already be escaped.
            sb.Append(text);
            if (bold) sb.Append("</Bold>");

            sb.Append("</Span>");
            sb.Append("</Paragraph>");

        }

        /// <summary>
        /// writes a TextBlock filled with a formatted list with fontsize 12
        /// </summary>
        /// <param name="header">string</param>
        /// <param name="lines">List string</param>
        protected void WriteFTextBlock(string header, List<string> lines = null, bool keeptogether = false)
        {

            // The underlined bold header and every non-null line share one paragraph, separated by
            // LineBreak elements.
            sb.Append(string.Format("<Paragraph KeepTogether=\"{0}\">",keeptogether));

            sb.Append("<Underline><Bold>");
            sb.Append(header);
            sb.Append("</Bold></Underline>");
            sb.Append("<LineBreak/>");
            if (lines != null)
            {
                foreach (string line in lines)
                {
                    // Null entries are skipped and leave no empty line.
                    if (line != null)
                    {
                        sb.Append(line);

                        sb.Append("<LineBreak/>");

                    }
                }
            }
            // Removes the last 12 characters, which are always the most recent <LineBreak/>. That
            // is the break after the last line, or after the header when lines is null or has no
            // non-null entries, so the paragraph never ends with an empty line.
            sb.Remove(sb.Length - 12, 12);
            sb.Append("</Paragraph>");

        }

        /// <summary>
        /// writes a TextBlock filled with a formatted list with fontsize 12
        /// some lines are colored
        /// </summary>
        /// <param name="header">string</param>
        /// <param name="lines">List string</param>
        /// <param name="coloredlines">List int</param>
        /// <param name="color">string: allowed values are : Black,Blue,Red,Green,Gray</param>
        protected void WriteFTextBlock(string header, List<string> lines, List<int> coloredLines, string color
            , bool keeptogether = false)
        {
            // xml:space preserve keeps the spaces inside each line as written, which the other
            // overload does not do.
            sb.Append(string.Format("<Paragraph xml:space=\"preserve\" KeepTogether=\"{0}\">",keeptogether));
            sb.Append("<Underline><Bold>");
            sb.Append(header);
            sb.Append("</Bold></Underline>");
            sb.Append("<LineBreak/>");
            if (lines != null)
            {
                foreach (string line in lines)
                {
                    // A line is colored and bold when its position is in coloredLines. IndexOf
                    // returns the first equal string, so with lines A, B, A and coloredLines {2}
                    // neither A is colored, while {0} colors both. coloredLines must be non-null
                    // whenever lines has entries. Null entries are not skipped here and produce an
                    // empty line.
                    if (coloredLines.Contains(lines.IndexOf(line)))
                        sb.Append(string.Format("<Span Foreground=\"{0}\"><Bold>", color));

                    sb.Append(line);

                    if (coloredLines.Contains(lines.IndexOf(line)))
                        sb.Append("</Bold></Span>");

                    sb.Append("<LineBreak/>");

                }
            }
            // Same trailing LineBreak trim as the other overload.
            sb.Remove(sb.Length - 12, 12);
            sb.Append("</Paragraph>");

        }

        #endregion
        #region tables

        /// <summary>
        /// writes a Table with fontsize 12
        /// </summary>
        /// <param name="nCols">int</param>
        /// <param name="title">string</param>
        /// <param name="headers">List string</param>
        /// <param name="lines">List List string</param>
        /// <param name="titleBG">string: allowed values are : Black,Blue,Red,Green,Gray</param>
        /// <param name="headerBG">string: allowed values are : Black,Blue,Red,Green,Gray</param>
        /// <param name="titlecolor">string: allowed values are : Black,Blue,Red,Green,Gray</param>
        /// <param name="headercolor">string: allowed values are : Black,Blue,Red,Green,Gray</param>
        /// <param name="showBorder">bool</param>
        protected void WriteTableBlock(int nCols, String title, List<string> headers,
        List<List<string>> lines, string titleBG, string headerBG,
        string titlecolor, string headercolor, bool showBorder = false)
        {
            // Emits a Table with nCols auto columns, an optional title row spanning all columns,
            // an optional bold header row and one row per non-null line. Every cell holds a full
            // paragraph from WriteFLine. The first cell of a data row is left-aligned and later
            // cells right-aligned, e.g. a row {"Load", "12.5"} shows the label left and the number
            // right.
            if (showBorder)
            {
                sb.Append("<Table CellSpacing=\"0\" BorderBrush=\"Black\" BorderThickness=\"0.3\">");
            }
            else
                sb.Append("<Table>");

            sb.Append("<Table.Columns>");
            for (int i = 0; i < nCols; i++)
            {
                sb.Append("<TableColumn />");
            }
            sb.Append("</Table.Columns>");

            sb.Append("<TableRowGroup>");
            // title must not be null because its Length is read; an empty title omits the title
            // row, and an empty or null titleBG leaves that row without a Background.
            if (title.Length > 0)
            {
                if (titleBG != null && titleBG.Length > 0)
                    sb.Append(string.Format("<TableRow Background=\"{0}\">", titleBG));
                else
                    sb.Append("<TableRow>");

                sb.Append(string.Format("<TableCell ColumnSpan=\"{0}\">", nCols.ToString()));

                // Bold and left-aligned in titlecolor, through the three-argument WriteFLine.
                this.WriteFLine(title, titlecolor, true);
                sb.Append("</TableCell>");
                sb.Append("</TableRow>");

            }
            if (headers != null)
            {

                int i = 1;


                if (headerBG != null && headerBG.Length > 0)
                    sb.Append(string.Format("<TableRow Background=\"{0}\">", headerBG));
                else
                    sb.Append("<TableRow>");

                foreach (string header in headers)
                {
                    if (showBorder)
                        sb.Append("<TableCell BorderBrush=\"Black\" BorderThickness=\"0.3\">");
                    else
                        sb.Append("<TableCell>");
                    this.WriteFLine(header, headercolor, true);
                    sb.Append("</TableCell>");
                    if (i++ > nCols) break;
                }
                sb.Append("</TableRow>");

            }

            if (lines != null)
            {
                foreach (List<string> line in lines)
                {
                    if (line != null)
                    {
                        sb.Append("<TableRow>");

                        int i = 1;
                        foreach (string header in line)
                        {
                            if (showBorder)
                                sb.Append("<TableCell BorderBrush=\"Black\" BorderThickness=\"0.3\">");
                            else
                                sb.Append("<TableCell>");

                            if (i > 1)
                                this.WriteFLine(header, "Right");
                            else
                                this.WriteFLine(header);
                            sb.Append("</TableCell>");
                            if (i++ > nCols) break;
                        }
                        sb.Append("</TableRow>");
                    }
                }
            }
            sb.Append("</TableRowGroup>");
            sb.Append("</Table>");
        }

        /// <summary>
        /// writes a Table with fontsize 12
        /// </summary>
        /// <param name="nCols">int</param>
        /// <param name="title">string</param>
        /// <param name="headers">List string</param>
        /// <param name="lines">List List string</param>
        /// <param name="titleBG">string: allowed values are : Black,Blue,Red,Green,Gray</param>
        /// <param name="headerBG">string: allowed values are : Black,Blue,Red,Green,Gray</param>
        /// <param name="titlecolor">string: allowed values are : Black,Blue,Red,Green,Gray</param>
        /// <param name="headercolor">string: allowed values are : Black,Blue,Red,Green,Gray</param>
        /// <param name="showBorder">bool</param>
        /// <param name="colWhidth">List int</param>
        /// <param name="colspan">List int</param>
        /// <param name="headerAlign">string: allowed values are : Left,Right,Justify</param>
        /// <param name="textAlign">string: allowed values are : Left,Right,Justify</param>
        /// <param name="firstAlign">string: allowed values are : Left,Right,Justify</param>
        /// <param name="groupheaders">List string</param>
        /// <param name="groupheaderspan">List int</param>
        protected void WriteTableBlock(int nCols, String title, List<string> headers
            , List<List<string>> lines, string titleBG, string headerBG,
       string titlecolor, string headercolor, bool showBorder
       , List<int> colWidth = null, List<int> colspan = null, string headerAlign = "Left"
       , string textAlign = "Right", string firstAlign = "Left", List<string> groupheaders = null
       , List<int> groupheaderspan = null, bool keeptogether = false, string margin = "0,5")
        {

            // With keeptogether the table is placed in a Figure inside a KeepTogether paragraph,
            // with CanDelayPlacement off so the figure is not moved past its position. margin goes
            // straight to the Figure, e.g. the default "0,5" gives 0 left and right and 5 top and
            // bottom.
            if (keeptogether)
            {
                sb.Append("<Paragraph KeepTogether=\"True\">");
                sb.Append(string.Format("<Figure Margin=\"{0}\" Padding=\"0,0\" CanDelayPlacement=\"False\" HorizontalAnchor=\"ColumnLeft\" HorizontalOffset=\"0\">",margin));
            }


            if (showBorder)
            {
                sb.Append("<Table CellSpacing=\"0\" BorderBrush=\"Black\" BorderThickness=\"0.3\">");
            }
            else
                sb.Append("<Table>");

            sb.Append("<Table.Columns>");
            for (int i = 0; i < nCols; i++)
            {
                // A width of 0, or a list shorter than nCols, falls back to an auto column; e.g.
                // colWidth {120, 0} with 3 columns gives 120, auto, auto.
                if (colWidth != null && i < colWidth.Count && colWidth[i] != 0)
                    sb.Append(string.Format("<TableColumn Width=\"{0}\"/>", colWidth[i]));
                else
                    sb.Append("<TableColumn />");
            }

            sb.Append("</Table.Columns>");

            sb.Append("<TableRowGroup>");
            if (title.Length > 0)
            {
                if (titleBG != null && titleBG.Length > 0)
                    sb.Append(string.Format("<TableRow Background=\"{0}\">", titleBG));
                else
                    sb.Append("<TableRow>");
                sb.Append(string.Format("<TableCell ColumnSpan=\"{0}\">", nCols.ToString()));

                // Unlike the simpler overload, the title follows headerAlign.
                this.WriteFLine(title, titlecolor, true, headerAlign, "", false);

                sb.Append("</TableCell>");

                sb.Append("</TableRow>");


            }
            // Group headers form an extra header row above the column headers. Entry k of
            // groupheaderspan gives the span of the k-th group, and values of 1 or less add no
            // ColumnSpan.
            if (groupheaders != null)
            {

                int i = 1;
                if (headerBG != null && headerBG.Length > 0)
                    sb.Append(string.Format("<TableRow Background=\"{0}\">", headerBG));
                else
                    sb.Append("<TableRow>");

                foreach (string groupheader in groupheaders)
                {
                    if (showBorder)
                        sb.Append("<TableCell BorderBrush=\"Black\" BorderThickness=\"0.3\"");
                    else
                        sb.Append("<TableCell");
                    // When groupheaderspan is given it needs an entry for each group header, since
                    // it is read at the same position.
                    if (groupheaderspan != null && groupheaderspan[i - 1] > 1)
                        sb.Append(string.Format(" ColumnSpan=\"{0}\"", groupheaderspan[i - 1].ToString()));
                    sb.Append(">");
                    this.WriteFLine(groupheader, headercolor, true, headerAlign, "", false);
                    sb.Append("</TableCell>");
                    if (i++ > nCols) break;
                }
                sb.Append("</TableRow>");

            }
            if (headers != null)
            {

                int i = 1;
                if (headerBG != null && headerBG.Length > 0)
                    sb.Append(string.Format("<TableRow Background=\"{0}\">", headerBG));
                else
                    sb.Append("<TableRow>");

                foreach (string header in headers)
                {
                    if (showBorder)
                        sb.Append("<TableCell BorderBrush=\"Black\" BorderThickness=\"0.3\">");
                    else
                        sb.Append("<TableCell>");
                    this.WriteFLine(header, headercolor, true, headerAlign, "", false);
                    sb.Append("</TableCell>");
                    if (i++ > nCols) break;
                }
                sb.Append("</TableRow>");
            }

            if (lines != null)
            {
                // j counts every entry of lines, null ones included, so colspan[j] stays paired
                // with the row at the same position.
                int j = 0;
                foreach (List<string> line in lines)
                {
                    if (line != null)
                    {
                        sb.Append("<TableRow>");

                        int i = 1;
                        foreach (string header in line)
                        {
                            sb.Append("<TableCell Padding=\"2\"");

                            if (showBorder)
                                sb.Append(" BorderBrush=\"Black\" BorderThickness=\"0.3\"");
                            // A row's colspan applies to every cell of that row, e.g. colspan[2] =
                            // 3 makes each cell of the third row span three columns.
                            if (colspan != null && colspan[j] > 1)
                                sb.Append(string.Format(" ColumnSpan=\"{0}\"", colspan[j].ToString()));
                            sb.Append(">");
                            // The first cell uses firstAlign and later cells textAlign, so by
                            // default labels sit left and values right.
                            if (i > 1)
                                this.WriteFLine(header, textAlign);
                            else
                                this.WriteFLine(header, firstAlign);
                            sb.Append("</TableCell>");
                            if (i++ > nCols) break;
                        }
                        sb.Append("</TableRow>");

                    }
                    j++;
                }
            }
            sb.Append("</TableRowGroup>");
            sb.Append("</Table>");

            // Closes the Figure and Paragraph opened at the start under the same flag, keeping the
            // markup nested.
            if (keeptogether)
            {
                sb.Append("</Figure>");
                sb.Append("</Paragraph>");
            }

        }
        #endregion
        #region FlowDocument

        /// <summary>
        /// Empties the shared builder and opens a FlowDocument in the WPF presentation namespace
        /// with padding 20, Palatino Linotype and size 12. The caller must close it later with
        /// ExitFlowDocument.
        /// </summary>
        protected void InitFlowDocument()
        {
            sb.Length = 0;
            sb.Append("<FlowDocument PagePadding=\"20\"  xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\"  FontFamily=\"Palatino Linotype\" FontSize=\"12\">");

        }

        /// <summary>
        /// Each setting can be overridden here; null or empty arguments fall back to Palatino
        /// Linotype, 12 and an Auto column width, and ColumnGap is written only when given. A call
        /// with no arguments binds to the parameterless overload, which writes no ColumnWidth.
        /// </summary>
        protected void InitFlowDocument(string fontfamily = "", string fontsize = "", string colWidth = ""
            , string columnGap = "")
        {
            sb.Length = 0;
            if (fontfamily == null || fontfamily == "")
                fontfamily = "Palatino Linotype";
            if (fontsize == null || fontsize == "")
                fontsize = "12";
            if (colWidth == null || colWidth == "")
                colWidth = "Auto";
            if (columnGap == null || columnGap == "")
                sb.Append(string.Format("<FlowDocument PagePadding=\"20\" xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\"  FontFamily=\"{0}\" FontSize=\"{1}\" ColumnWidth=\"{2}\">"
                    , fontfamily, fontsize, colWidth));

            else
                sb.Append(string.Format("<FlowDocument PagePadding=\"20\" xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\"  FontFamily=\"{0}\" FontSize=\"{1}\" ColumnWidth=\"{2}\" ColumnGap=\"{3}\">"
                    , fontfamily, fontsize, colWidth, columnGap));
        }
        /// <summary>
        /// Must be the last append before the string is parsed, since it closes the element opened
        /// by InitFlowDocument.
        /// </summary>
        protected void ExitFlowDocument()
        {
            sb.Append("</FlowDocument>");
        }

        /// <summary>
        /// Escapes text for use as XAML content. &amp; is handled first, because replacing it later
        /// would also rewrite any &amp; that the other replacement codes contain.
        /// </summary>
        protected string ReplaceXAMLSigns(string line)
        {
            line = line.Replace("&", SymbolCodes.And);
            line = line.Replace("<", SymbolCodes.LessThan);
            line = line.Replace(">", SymbolCodes.GreaterThan);
            line = line.Replace("\"", SymbolCodes.Backslash);
            return line;
        }
        /// <summary>
        /// Draws a separator as a filled Rectangle block with the given color and height.
        /// </summary>
        protected void FDrawLine(string color, int height)
        {
            sb.Append("<BlockUIContainer>");
            sb.Append(string.Format("<Rectangle Fill=\"{0}\" Height=\"{1}\"/>", color, height));
            sb.Append("</BlockUIContainer>");
        }

        /// <summary>
        /// Block-level image, centered with a margin of 10; WriteInlineImage below emits the same
        /// Image in an InlineUIContainer for use inside a paragraph.
        /// </summary>
        protected void WriteImage(string sImgName, int width, int height)
        {
            sb.Append("<BlockUIContainer>");
            sb.Append(string.Format("<Image Source=\"{0}\" Width=\"{1}\" Height=\"{2}\" HorizontalAlignment=\"Center\" Margin=\"10\"/>",
                sImgName, width, height));
            sb.Append("</BlockUIContainer>");

        }
        protected void WriteInlineImage(string sImgName, int width, int height)
        {
            sb.Append("<InlineUIContainer>");
            sb.Append(string.Format("<Image Source=\"{0}\" Width=\"{1}\" Height=\"{2}\" HorizontalAlignment=\"Center\" Margin=\"10\"/>",
                sImgName, width, height));
            sb.Append("</InlineUIContainer>");

        }
        /// <summary>
        /// Returns a Run to embed in text passed to the writers, without appending it. Text that
        /// starts with a digit, or any text when UseBaseline is set, is lowered by
        /// BaselineAlignment at the given size (8 by default). Other text uses the font's subscript
        /// glyph variants at the surrounding size. text must be non-empty, because its first
        /// character is read.
        /// </summary>
        protected string Subscript(string text, string fontsize = "", bool UseBaseline = false)
        {
            if (fontsize == null || fontsize == "")
                fontsize = "8";
            if (char.IsDigit(text[0]) | UseBaseline)

                return string.Format("<Run FontFamily=\"Palatino Linotype\" BaselineAlignment=\"Subscript\" FontSize=\"{1}\">{0}</Run>", text, fontsize);
            else
                return string.Format("<Run FontFamily=\"Palatino Linotype\" Typography.Variants=\"Subscript\">{0}</Run>", text);

        }
        /// <summary>
        /// Mirror of Subscript for raised text with the same digit and UseBaseline rule, e.g. "2"
        /// yields a baseline-raised run of size 8.
        /// </summary>
        protected string Superscript(string text, string fontsize = "", bool UseBaseline = false)
        {
            if (fontsize == null || fontsize == "")
                fontsize = "8";
            if (char.IsDigit(text[0]) | UseBaseline)
                return string.Format("<Run FontFamily=\"Palatino Linotype\" BaselineAlignment=\"Superscript\" FontSize=\"{1}\">{0}</Run>", text, fontsize);
            else
                return string.Format("<Run FontFamily=\"Palatino Linotype\" Typography.Variants=\"Superscript\">{0}</Run>", text);
        }
        #endregion
        #endregion


        #endregion Variables
    }
}
