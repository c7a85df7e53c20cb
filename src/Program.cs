/*
 * Converts an RTF or HTML file on disk into a PDF with a footer text supplied by the caller,
 * choosing the converter by the first command-line argument. Each branch creates its own
 * converter, applies the same page margins and footer text, and then writes the output file. If
 * the conversion throws, the exception message goes to standard error and the exit code is set to
 * 1. A type other than "RTF" or "HTML" matches neither branch, so the program ends with exit code
 * 0 and writes nothing.
 */
using System;
using ExpertPdf.RtfToPdf;
using ExpertPdf.HtmlToPdf;

namespace BriviVel
{
    class Program
    {
        static void Main(string[] args)
        {
            // Exactly four arguments are required; any other count prints the usage line and exits
            // with the default exit code 0.
            if (args.Length != 4)
            {
                Console.WriteLine("Usage: BriviVel.exe <RTF/HTML> <Footer String> <Rtf/HTML InputFile> <PdfOutputFile>");
                return;                
            }

            string pdfType = args[0];
            string footerString = args[1];

            // The string comparison is ordinal and case-sensitive, so "rtf" or "Html" match
            // neither branch.
            if (pdfType == "RTF")
            {
                string rtfFileUrl = args[2];
                string outputFileName = args[3];

                ExpertPdf.RtfToPdf.PdfConverter pdfConverter = new ExpertPdf.RtfToPdf.PdfConverter();
                pdfConverter.LicenseKey = "RTF_TO_PDF_LICENSE_KEY_PLACEHOLDER";
                pdfConverter.PdfDocumentOptions.LeftMargin = 30;
                pdfConverter.PdfDocumentOptions.RightMargin = 20;
                pdfConverter.PdfDocumentOptions.TopMargin = 30;
                pdfConverter.PdfDocumentOptions.BottomMargin = 10;

                pdfConverter.PdfFooterOptions.FooterText = footerString;

                try
                {
                    // this method convert only the content of the RTF document from a specified disk file
                    pdfConverter.SavePdfFromRtfFileToFile(rtfFileUrl, outputFileName);
                }
                catch(Exception ex)
                {
                    Console.Error.WriteLine(ex.Message);
                    Environment.ExitCode = 1;
                    return;
                }
            }

            // This is a separate if rather than an else-if, but pdfType can equal only one
            // literal, so at most one branch ever runs.
            if (pdfType == "HTML")
            {
                string htmlFileUrl = args[2];
                string outputFileName = args[3];

                ExpertPdf.HtmlToPdf.PdfConverter pdfConverter = new ExpertPdf.HtmlToPdf.PdfConverter(0, 0);
                pdfConverter.LicenseKey = "HTML_TO_PDF_LICENSE_KEY_PLACEHOLDER";

                // set the static pdf margins
                pdfConverter.PdfDocumentOptions.GenerateSelectablePdf = true;
                pdfConverter.PdfDocumentOptions.LeftMargin = 30;
                pdfConverter.PdfDocumentOptions.RightMargin = 20;
                pdfConverter.PdfDocumentOptions.TopMargin = 30;
                pdfConverter.PdfDocumentOptions.BottomMargin = 10;

                // customize the page footer text
                pdfConverter.PdfFooterOptions.FooterText = footerString;

                try
                {
                    // this method convert the content of a web page from a disk file
                    pdfConverter.SavePdfFromHtmlFileToFile(htmlFileUrl, outputFileName);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex.Message);
                    // Main ends right after this block, so no return is needed for the exit code
                    // of 1 to reach the caller.
                    Environment.ExitCode = 1;
                }
            }

        }
    }
}
