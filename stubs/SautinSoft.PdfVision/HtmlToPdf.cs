// Stand-in for SautinSoft.PdfVision's HtmlToPdf (not served here): converts HTML to PDF for real by
// printing it with headless Chromium, found through ChromiumEngine's folder or as `chromium` on the PATH.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace SautinSoft.PdfVision
{
    public class HtmlToPdfOptions
    {
    }
}

namespace SautinSoft
{
    using SautinSoft.PdfVision;

    public enum PdfStandard { Pdf, PdfAArchival2005_2b }

    public class HtmlToPdf : IDisposable
    {
        readonly Dictionary<string, string> _options = new Dictionary<string, string>();

        // Held only: Chromium writes a plain PDF whatever the standard asked for.
        public PdfStandard PdfStandard { get; set; }

        public void PairOptionWithValue(string option, string value) => _options[option] = value;

        public PdfDocument ConvertHtmlString(string html)
        {
            string dir = Path.Combine(Path.GetTempPath(), "pdfvision-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string htmlPath = Path.Combine(dir, "page.html"), pdfPath = Path.Combine(dir, "page.pdf");
                if (_options.TryGetValue("setPageSize", out var size))
                    html = "<style>@page { size: " + size + "; }</style>" + html;
                File.WriteAllText(htmlPath, html);
                string profile = Path.Combine(dir, "profile");
                var psi = new ProcessStartInfo(FindChromium(),
                    "--headless --no-sandbox --disable-gpu --no-first-run --disable-background-networking --disable-component-update --disable-sync"
                    + " \"--user-data-dir=" + profile + "\" \"--print-to-pdf=" + pdfPath + "\" --no-pdf-header-footer \"" + new Uri(htmlPath).AbsoluteUri + "\"")
                { UseShellExecute = false, CreateNoWindow = true, RedirectStandardError = true, RedirectStandardOutput = true };
                using (var p = Process.Start(psi))
                {
                    p.StandardOutput.ReadToEndAsync();
                    var err = p.StandardError.ReadToEndAsync();
                    if (!p.WaitForExit(120000)) { p.Kill(); throw new TimeoutException("Chromium did not finish printing the PDF"); }
                    if (!File.Exists(pdfPath)) throw new InvalidOperationException("Chromium wrote no PDF: " + err.Result);
                }
                return new PdfDocument(File.ReadAllBytes(pdfPath));
            }
            finally
            {
                try { Directory.Delete(dir, true); } catch { }
            }
        }

        // Chromium unpacked by ChromiumEngine next to this library, else the one on the PATH.
        static string FindChromium()
        {
            string home = Path.GetDirectoryName(typeof(HtmlToPdf).Assembly.Location);
            if (ChromiumEngine.IsExist(home))
            {
                string folder = Path.Combine(home, ".local-chromium", ChromiumEngine.GetCurrentPlatform() + "-" + ChromiumEngine.Revision);
                string exe = Directory.EnumerateFiles(folder, "*", SearchOption.AllDirectories)
                    .FirstOrDefault(f => new[] { "chrome", "chrome.exe", "Chromium" }.Contains(Path.GetFileName(f)));
                if (exe != null) return exe;
            }
            return "chromium";
        }

        public void Dispose() { }
    }

    public class PdfDocument : IDisposable
    {
        readonly byte[] _pdf;
        internal PdfDocument(byte[] pdf) { _pdf = pdf; }
        public void Save(string path) => File.WriteAllBytes(path, _pdf);
        public void Dispose() { }
    }
}
