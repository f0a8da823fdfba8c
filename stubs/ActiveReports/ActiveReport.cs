// Stand-in for the ActiveReports 6 runtime (DataDynamics.ActiveReports): a plain report that lays out
// lines of text into pages, a PDF writer for them and a web viewer that shows them as HTML.
// A renderer is not rebuilt: no designer layouts, fonts or images.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web.UI;

namespace DataDynamics.ActiveReports
{
    public class ActiveReport : IDisposable
    {
        /// <summary>
        /// Pages here always break after 60 text lines, while the ActiveReports engine breaks pages
        /// by the designed page size and section heights.
        /// </summary>
        const int LinesPerPage = 60;

        public Document.Document Document { get; } = new Document.Document();

        // The lines this report shows; the base report is one blank page.
        protected virtual IEnumerable<string> LayOut()
        {
            return new string[0];
        }

        public void Run(bool syncDocument)
        {
            Document.Pages.Clear();
            var page = new List<string>();
            foreach (var line in LayOut())
            {
                if (page.Count == LinesPerPage)
                {
                    Document.Pages.Add(page);
                    page = new List<string>();
                }
                page.Add(line);
            }
            Document.Pages.Add(page);
        }

        // Releases the laid-out pages.
        public void Dispose()
        {
            Document.Pages.Clear();
        }
    }
}

namespace DataDynamics.ActiveReports.Document
{
    public class Document
    {
        public List<List<string>> Pages { get; } = new List<List<string>>();
    }
}

namespace DataDynamics.ActiveReports.Export.Pdf
{
    public class PdfExport : IDisposable
    {
        // Writes one PDF page of Helvetica text for each page of the document.
        public void Export(Document.Document document, Stream stream)
        {
            var latin1 = Encoding.GetEncoding("ISO-8859-1");
            var objects = new List<string>();
            var pageRefs = new StringBuilder();
            foreach (var page in document.Pages)
            {
                var content = new StringBuilder("BT /F1 10 Tf 40 800 Td 12 TL\n");
                foreach (var line in page)
                    content.Append("(").Append(line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") '\n");
                content.Append("ET");
                int contentId = objects.Count + 4;
                objects.Add("<< /Length " + latin1.GetByteCount(content.ToString()) + " >>\nstream\n" + content + "\nendstream");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + contentId + " 0 R >>");
                pageRefs.Append(contentId + 1).Append(" 0 R ");
            }
            objects.Insert(0, "<< /Type /Catalog /Pages 2 0 R >>");
            objects.Insert(1, "<< /Type /Pages /Kids [" + pageRefs + "] /Count " + document.Pages.Count + " >>");
            objects.Insert(2, "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");

            var pdf = new MemoryStream();
            var offsets = new List<long>();
            Action<string> write = s => { var b = latin1.GetBytes(s); pdf.Write(b, 0, b.Length); };
            write("%PDF-1.4\n");
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Length);
                write((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
            }
            long xref = pdf.Length;
            write("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
            foreach (var o in offsets)
                write(o.ToString("D10") + " 00000 n \n");
            write("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            pdf.WriteTo(stream);
        }

        public void Dispose()
        {
        }
    }
}

namespace DataDynamics.ActiveReports.Web
{
    public class WebViewer : System.Web.UI.WebControls.WebControl
    {
        public ActiveReport Report { get; set; }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (Report == null)
                return;
            foreach (var page in Report.Document.Pages)
            {
                writer.Write("<div class=\"report-page\">");
                foreach (var line in page)
                    writer.Write("<div>" + System.Web.HttpUtility.HtmlEncode(line) + "</div>");
                writer.Write("</div>");
            }
        }
    }
}
