/*
 * Wraps an inner paginator so that each printed page shows its content inside a margin, with a
 * header line, a page number and, when asked, a diagonal warning on top. The constructor shrinks
 * the inner page size by twice the margin, and GetPage shifts the inner visual by one margin, so
 * the content fills the area between the margins. Decorations are drawn on a separate visual added
 * after the content, so they sit above it. Page count, validity and source are passed through from
 * the inner paginator, whose layout already used the reduced size.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using OBDETIA.Contracts;
using OBDETIA.ViewModel.Resources;

namespace OBDETIA.ViewModel
{
    /// <summary>
    /// Lays a FlowDocument out on pages of the given size with the given margin, and draws on every
    /// page a header (position, or the parts list of the position) and a page number
    /// "prefix + (start + i) + suffix"; with the watermark option, positions whose proofs did not
    /// all succeed get a diagonal notice across each page.
    /// </summary>
    public class DocumentPaginatorWrapper : DocumentPaginator
    {
        /// <summary>
        /// Inner paginator that lays out the content; its PageSize is set once, in the constructor.
        /// </summary>
        private readonly DocumentPaginator m_paginator;
        private readonly Size m_pageSize;
        private readonly Size m_margin;
        private readonly IPosition m_position;
        private readonly bool m_list;
        /// <summary>
        /// Added to the zero-based page index, so with 1 the first page prints 1.
        /// </summary>
        private readonly int m_pageStartNr;
        private readonly string m_pageNrPrefix;
        private readonly string m_pageNrSuffix;
        private readonly bool m_showWatermark;

        public DocumentPaginatorWrapper(DocumentPaginator paginator, Size pageSize, Size margin, IPosition position, bool list,
                                        int pageStartNr, string pageNrPrefix, string pageNrSuffix, bool showWatermark)
        {
            m_paginator = paginator;
            m_pageSize = pageSize;
            m_margin = margin;
            m_position = position;
            m_list = list;
            m_pageStartNr = pageStartNr;
            m_pageNrPrefix = pageNrPrefix;
            m_pageNrSuffix = pageNrSuffix;
            m_showWatermark = showWatermark;
            // The content keeps the margin free on every side.
            m_paginator.PageSize = new Size(m_pageSize.Width - m_margin.Width * 2, m_pageSize.Height - m_margin.Height * 2);
        }

        public override DocumentPage GetPage(int pageNumber)
        {
            // The inner page is laid out at the reduced size and its visual starts at 0,0; the
            // translate below moves it past the margin.
            DocumentPage page = m_paginator.GetPage(pageNumber);

            ContainerVisual content = new ContainerVisual();
            content.Children.Add(page.Visual);
            content.Transform = new TranslateTransform(m_margin.Width, m_margin.Height);

            // Added to the result after the content, so header, number and watermark are drawn
            // over it.
            DrawingVisual decoration = new DrawingVisual();
            using (DrawingContext dc = decoration.RenderOpen())
            {
                Typeface typeface = new Typeface("Arial");
                // Without a position the header is empty, or only the parts list label when m_list
                // is set.
                string header = m_position == null ? "" : GeneralResource.Position + " " + m_position.Name;
                if (m_list)
                    header = GeneralResource.PartlistHeader + " " + header;
                // The header starts at the content's left edge, a quarter of the top margin down,
                // e.g. y = 6 for a margin of 24.
                dc.DrawText(Text(header, typeface, 10, Brushes.Black), new Point(m_margin.Width, m_margin.Height / 4));

                FormattedText number = Text(m_pageNrPrefix + (m_pageStartNr + pageNumber) + m_pageNrSuffix, typeface, 10, Brushes.Black);
                // Right-aligned to the content edge by subtracting the text width; y is three
                // quarters of the margin above the bottom, e.g. 1123 - 18 = 1105, so the number
                // sits inside the bottom margin.
                dc.DrawText(number, new Point(m_pageSize.Width - m_margin.Width - number.Width, m_pageSize.Height - m_margin.Height * 3 / 4));

                // Checked on every page against the current state of the position.
                if (m_showWatermark && !AllProofsSuccessful())
                {
                    // An alpha of 60 out of 255 makes the red text translucent over the content.
                    FormattedText mark = Text(GeneralResource.NotAllSingleProofsAreSuccessful, typeface, 40, new SolidColorBrush(Color.FromArgb(60, 255, 0, 0)));
                    // Rotates about the page centre; the Pop after drawing limits the rotation to
                    // the watermark.
                    dc.PushTransform(new RotateTransform(-45, m_pageSize.Width / 2, m_pageSize.Height / 2));
                    dc.DrawText(mark, new Point((m_pageSize.Width - mark.Width) / 2, (m_pageSize.Height - mark.Height) / 2));
                    dc.Pop();
                }
            }

            ContainerVisual result = new ContainerVisual();
            result.Children.Add(content);
            result.Children.Add(decoration);
            // The bleed box is the whole page, and the content box is the area inside the margins.
            return new DocumentPage(result, m_pageSize, new Rect(m_pageSize), new Rect(m_margin.Width, m_margin.Height,
                                    m_pageSize.Width - m_margin.Width * 2, m_pageSize.Height - m_margin.Height * 2));
        }

        /// <summary>
        /// No error message, and both anchors and all four spacer bolts carry a resistance (as the
        /// report's own "not all single proofs" notice decides).
        /// </summary>
        private bool AllProofsSuccessful()
        {
            // No position or no results means nothing has failed, so no watermark is drawn.
            if (m_position == null || m_position.Results == null)
                return true;
            foreach (IValidationMessage message in m_position.Results.MessageList)
                if (message.Type == EValidationMessageType.Error)
                    return false;
            // Any zero value counts as a failed proof; the bolt resistances are compared in kN.
            return m_position.FPAnchorL.Alpha != 0 && m_position.FPAnchorR.Alpha != 0 &&
                   m_position.SpacerBoltTL.Frd[SellaVia.Measurement.Pointload.kN] != 0 && m_position.SpacerBoltTR.Frd[SellaVia.Measurement.Pointload.kN] != 0 &&
                   m_position.SpacerBoltBL.Frd[SellaVia.Measurement.Pointload.kN] != 0 && m_position.SpacerBoltBR.Frd[SellaVia.Measurement.Pointload.kN] != 0;
        }

        private static FormattedText Text(string text, Typeface typeface, double size, Brush brush)
        {
            return new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, size, brush);
        }

        public override bool IsPageCountValid
        {
            get { return m_paginator.IsPageCountValid; }
        }

        public override int PageCount
        {
            get { return m_paginator.PageCount; }
        }

        public override Size PageSize
        {
            get { return m_pageSize; }
            // Assignments are ignored, so the size given at construction is always the one
            // reported.
            set { }
        }

        public override IDocumentPaginatorSource Source
        {
            get { return m_paginator.Source; }
        }
    }
}
