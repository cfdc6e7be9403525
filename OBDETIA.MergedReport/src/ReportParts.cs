using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using OBDETIA.ViewModel;

namespace OBDETIA.MergedReport
{
    /// <summary>
    /// The XPS parts a report run writes one after the other (one per position for the merged
    /// report; table, details, element plans and assembly instructions for the detail catalogue),
    /// joined into one document at the end. Used by both report services.
    /// </summary>
    public class ReportParts
    {
        private readonly List<XpsDocument> m_docs = new List<XpsDocument>();
        private readonly List<string> m_files = new List<string>();

        /// <summary>
        /// Keeps the part the generator has just written and moves its page numbering on by the
        /// part's pages. A part not written (null) is skipped.
        /// </summary>
        public void Add(ReportGenerator rg, XpsDocument doc)
        {
            if (doc == null) return;
            m_docs.Add(doc);
            m_files.Add(rg.ReportFileName);
            rg.PageStartNr += rg.PageCount;
        }

        /// <summary>
        /// Runs build in the background (the generator hands its layout work to the thread that
        /// created it), then, back on the calling thread: done (closes the progress display), and
        /// unless the run was cancelled the joined document is shown in the format of the setting
        /// Report/ExportFormat. Must be called on the UI thread.
        /// </summary>
        public void Run(ReportGenerator rg, Action build, Func<bool> cancelled, Action done)
        {
            Task.Run(build).ContinueWith(t =>
            {
                bool show = !cancelled();
                done();
                try
                {
                    if (t.Exception != null) throw t.Exception.InnerException;
                    if (show && m_docs.Count > 0)
                    {
                        JoinInto(rg);
                        rg.showReport();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                finally
                {
                    Close();
                    rg.Clear();
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Writes the pages of all parts into one temporary XPS file and hands it to the generator
        /// as its report.
        /// </summary>
        private void JoinInto(ReportGenerator rg)
        {
            string fileName = Path.GetTempPath() + Path.GetRandomFileName() + ".xps";
            XpsDocument joined = new XpsDocument(fileName, FileAccess.ReadWrite);
            FixedDocumentSequence sequence = new FixedDocumentSequence();
            foreach (XpsDocument doc in m_docs)
            {
                foreach (DocumentReference part in doc.GetFixedDocumentSequence().References)
                {
                    // The reference points into the part's package, which stays open until the
                    // pages are written.
                    DocumentReference reference = new DocumentReference();
                    ((IUriContext)reference).BaseUri = ((IUriContext)part).BaseUri;
                    reference.Source = part.Source;
                    sequence.References.Add(reference);
                }
            }
            XpsDocument.CreateXpsDocumentWriter(joined).Write(sequence);
            rg.XpsReport = joined;
            rg.ReportFileName = fileName;
        }

        /// <summary>
        /// Closes the parts and deletes their files.
        /// </summary>
        private void Close()
        {
            for (int i = 0; i < m_docs.Count; i++)
            {
                m_docs[i].Close();
                File.Delete(m_files[i]);
            }
            m_docs.Clear();
            m_files.Clear();
        }
    }
}
