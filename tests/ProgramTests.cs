/*
 * Runs the BriviVel program inside the test process and reads back the text of every page of the
 * PDF it writes. Run puts the input into a fresh temporary directory, passes the type, a fixed
 * footer, the input path and the output path to the entry point, and returns null when no PDF
 * appears. The tests share process-wide state such as Console output and Environment.ExitCode.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UglyToad.PdfPig;
using Xunit;

public class ProgramTests
{
    /// <summary>
    /// The entry point is called through reflection with one string array, so Main runs in this
    /// process rather than as a child process.
    /// </summary>
    static void Start(params string[] args) => Assembly.Load("BriviVel").EntryPoint.Invoke(null, new object[] { args });

    static string Run(string type, string input, string content)
    {
        input = Path.Combine(Directory.CreateTempSubdirectory().FullName, input);
        if (content != null) File.WriteAllText(input, content);
        Start(type, "My footer", input, input + ".pdf");
        if (!File.Exists(input + ".pdf")) return null;
        using var pdf = PdfDocument.Open(input + ".pdf");
        return string.Join(" ", pdf.GetPages().Select(p => p.Text));
    }

    [Fact]
    public void WrongArgumentCountPrintsUsage()
    {
        var output = new StringWriter();
        Console.SetOut(output);
        Start("RTF");
        Assert.StartsWith("Usage: BriviVel.exe", output.ToString());
    }

    [Fact]
    public void RtfBecomesPdfWithFooter()
    {
        // The \'e9 escape is decoded with code page 1252, which needs the encoding provider that
        // the RTF converter registers.
        var text = Run("RTF", "a.rtf", @"{\rtf1\ansi\ansicpg1252 One \b bold\b0  caf\'e9.\par Two.\par}");
        Assert.Contains("One bold café.", text);
        Assert.Contains("Two.", text);
        Assert.Contains("My footer", text);
    }

    [Fact]
    public void HtmlBecomesPdfWithFooter()
    {
        var text = Run("HTML", "a.html", "<head><title>Title</title></head><p>A &amp; B&nbsp;&euro;</p>");
        Assert.Contains("A & B €", text);
        Assert.Contains("My footer", text);
        Assert.DoesNotContain("Title", text);
        Assert.DoesNotContain("<", text);
    }

    /// <summary>
    /// The cases expect lowercase "rtf" to give no PDF with exit code 0, and a missing input file
    /// to give no PDF with exit code 1.
    /// </summary>
    [Theory]
    [InlineData("rtf", "a.rtf", @"{\rtf1 Text.}", 0)]
    [InlineData("RTF", "a.rtf", null, 1)]
    [InlineData("HTML", "a.html", null, 1)]
    public void NoPdfIsWritten(string type, string input, string content, int exitCode)
    {
        Assert.Null(Run(type, input, content));
        Assert.Equal(exitCode, Environment.ExitCode);
        // The exit code belongs to the whole process, so it is reset here to keep it from reaching
        // later tests.
        Environment.ExitCode = 0;
    }
}
