using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace OBDETIA.ViewModel
{
    /// <summary>
    /// Hands on only the pages PageFrom..PageTo (1-based, as the print dialog gives them) of another
    /// paginator.
    /// </summary>
    public class PageRangeDocumentPaginator : DocumentPaginator
    {
        private readonly DocumentPaginator m_paginator;
        private readonly int m_startIndex;
        private readonly int m_endIndex;

        public PageRangeDocumentPaginator(DocumentPaginator paginator, PageRange pageRange)
        {
            m_paginator = paginator;
            m_startIndex = pageRange.PageFrom - 1;
            m_endIndex = pageRange.PageTo - 1;
            // The inner paginator must have laid out all pages before its page count is final.
            if (!m_paginator.IsPageCountValid)
                m_paginator.ComputePageCount();
            if (m_endIndex >= m_paginator.PageCount)
                m_endIndex = m_paginator.PageCount - 1;
        }

        public override DocumentPage GetPage(int pageNumber)
        {
            return m_paginator.GetPage(pageNumber + m_startIndex);
        }

        public override bool IsPageCountValid
        {
            get { return true; }
        }

        public override int PageCount
        {
            get { return m_startIndex > m_endIndex ? 0 : m_endIndex - m_startIndex + 1; }
        }

        public override Size PageSize
        {
            get { return m_paginator.PageSize; }
            set { m_paginator.PageSize = value; }
        }

        public override IDocumentPaginatorSource Source
        {
            get { return m_paginator.Source; }
        }
    }
}
