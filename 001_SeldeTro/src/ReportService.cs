using System;
using System.IO;
using SautinSoft;

namespace SeldeTro
{
    /// <summary>Turns a report's HTML into its PDF file (HTML to PDF through PdfVision).</summary>
    public class ReportService : IDisposable
    {
        private readonly HtmlToPdf _converter = new HtmlToPdf();

        public void ReportServiceDataHtmlPackage(string html, string pdfPath)
        {
            var dir = Path.GetDirectoryName(Path.GetFullPath(pdfPath));
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            using (var doc = _converter.ConvertHtmlString(html))
                doc.Save(pdfPath);
        }

        public void Dispose() => _converter.Dispose();
    }
}
