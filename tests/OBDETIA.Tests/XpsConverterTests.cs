using System;
using System.IO;
using System.IO.Packaging;
using System.Text;
using PdfSharp.Xps;
using Xunit;

namespace OBDETIA.Tests
{
    public class XpsConverterTests
    {
        private const string Xps = "http://schemas.microsoft.com/xps/2005/06";

        private static void AddPart(Package package, string uri, string contentType, string xml)
        {
            PackagePart part = package.CreatePart(new Uri(uri, UriKind.Relative), contentType);
            byte[] bytes = Encoding.UTF8.GetBytes(xml);
            using (Stream stream = part.GetStream())
                stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>A one-page XPS file: document sequence, document and a page with a triangle.</summary>
        private static string WriteXps(string dir)
        {
            string file = Path.Combine(dir, "report.xps");
            using (Package package = Package.Open(file, FileMode.Create))
            {
                AddPart(package, "/doc.fdseq", "application/vnd.ms-package.xps-fixeddocumentsequence+xml",
                    "<FixedDocumentSequence xmlns=\"" + Xps + "\"><DocumentReference Source=\"/doc.fdoc\"/></FixedDocumentSequence>");
                AddPart(package, "/doc.fdoc", "application/vnd.ms-package.xps-fixeddocument+xml",
                    "<FixedDocument xmlns=\"" + Xps + "\"><PageContent Source=\"/page1.fpage\"/></FixedDocument>");
                AddPart(package, "/page1.fpage", "application/vnd.ms-package.xps-fixedpage+xml",
                    "<FixedPage xmlns=\"" + Xps + "\" Width=\"200\" Height=\"200\" xml:lang=\"en-US\">"
                    + "<Path Data=\"M 10,10 L 100,10 100,100 Z\" Fill=\"#FF000000\"/></FixedPage>");
                package.CreateRelationship(new Uri("/doc.fdseq", UriKind.Relative), TargetMode.Internal,
                    "http://schemas.microsoft.com/xps/2005/06/fixedrepresentation");
            }
            return file;
        }

        private static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void ConvertWritesTheXpsReportAsPdf()
        {
            string dir = NewFolder();
            string pdf = Path.Combine(dir, "report.pdf");
            XpsConverter.Convert(WriteXps(dir), pdf, 0);
            byte[] head = new byte[4];
            using (FileStream stream = File.OpenRead(pdf))
                stream.Read(head, 0, 4);
            Assert.Equal("%PDF", Encoding.ASCII.GetString(head));
        }

        [Fact]
        public void ConvertRaisesWhenTheFileIsNoXps()
        {
            string dir = NewFolder();
            string bad = Path.Combine(dir, "bad.xps");
            File.WriteAllText(bad, "not a package");
            Assert.Throws<InvalidOperationException>(() => XpsConverter.Convert(bad, Path.Combine(dir, "bad.pdf"), 0));
            Assert.False(File.Exists(Path.Combine(dir, "bad.pdf")));
        }
    }
}
