// Stand-in for the ExpertPdf converters, which no registry here serves: RTF becomes HTML through RtfPipe,
// whose text alone PdfPig writes on A4 pages within the margins, with the footer on each page. It takes
// no licence key, so every page is marked unlicensed.
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Writer;

namespace ExpertPdf
{
    /// <summary>
    /// GenerateSelectablePdf is never read here, whereas ExpertPdf uses it to choose between
    /// selectable text and an image of the page.
    /// </summary>
    public class PdfDocumentOptions
    {
        public float LeftMargin, RightMargin, TopMargin, BottomMargin;
        public bool GenerateSelectablePdf;
    }

    public class PdfFooterOptions { public string FooterText = ""; }

    public class ConverterBase
    {
        public string LicenseKey;
        public PdfDocumentOptions PdfDocumentOptions = new PdfDocumentOptions();
        public PdfFooterOptions PdfFooterOptions = new PdfFooterOptions();

        protected void SavePdfFromHtml(string html, string outputFile)
        {
            var o = PdfDocumentOptions;
            var options = RegexOptions.Singleline | RegexOptions.IgnoreCase;
            html = Regex.Replace(html, @"<(head|style|script)\b.*?</\1\s*>", "", options);
            html = Regex.Replace(html, @"</?(p|div|br|h[1-6]|li|tr)\b[^>]*>", "\n", options);
            html = WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", ""));

            var builder = new PdfDocumentBuilder();
            var font = builder.AddTrueTypeFont(File.ReadAllBytes("/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf"));
            PdfPageBuilder page = null;
            double y = 0;
            void NewPage()
            {
                page = builder.AddPage(PageSize.A4);
                page.AddText(PdfFooterOptions.FooterText, 10, new PdfPoint(o.LeftMargin, o.BottomMargin + 12), font);
                page.AddText("Unlicensed copy", 6, new PdfPoint(o.LeftMargin, o.BottomMargin + 2), font);
                y = page.PageSize.Height - o.TopMargin - 12;
            }
            void Write(string text)
            {
                if (y < o.BottomMargin + 30) NewPage();
                page.AddText(text, 12, new PdfPoint(o.LeftMargin, y), font);
                y -= 15;
            }
            NewPage();
            foreach (var raw in html.Split('\n'))
            {
                var line = "";
                foreach (var word in Regex.Split(raw.Trim(), @"\s+"))
                {
                    if (line != "" && page.MeasureText(line + " " + word, 12, new PdfPoint(o.LeftMargin, 0), font)[^1].EndBaseLine.X > page.PageSize.Width - o.RightMargin)
                    {
                        Write(line);
                        line = "";
                    }
                    line = (line + " " + word).Trim();
                }
                if (line != "") Write(line);
            }
            File.WriteAllBytes(outputFile, builder.Build());
        }
    }
}

namespace ExpertPdf.RtfToPdf
{
    public class PdfConverter : ConverterBase
    {
        public void SavePdfFromRtfFileToFile(string inputFile, string outputFile)
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            SavePdfFromHtml(RtfPipe.Rtf.ToHtml(File.ReadAllText(inputFile)), outputFile);
        }
    }
}

namespace ExpertPdf.HtmlToPdf
{
    public class PdfConverter : ConverterBase
    {
        /// <summary>
        /// Both arguments are ignored in this stub, whereas ExpertPdf uses them as the size in
        /// pixels of the HTML viewer that renders the page.
        /// </summary>
        public PdfConverter(int width, int height) { }

        public void SavePdfFromHtmlFileToFile(string inputFile, string outputFile) => SavePdfFromHtml(File.ReadAllText(inputFile), outputFile);
    }
}
