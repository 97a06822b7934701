/*
 * Drives the program entry point in-process through MMAin.Main, capturing console output and
 * checking Environment.ExitCode, the clipboard and the log file left beside a report. Each report
 * lives in its own fresh temporary folder, so each log file inspected comes only from that test's
 * run.
 */
using System;
using System.IO;
using System.Windows.Forms;
using com.renreto.thermfw.dotnet.reportmanager.app;
using Xunit;

public class MMAinTests
{
    private const string VersionLine = "ReportManager v 1.0.0.0 - renreto (C) 2026";

    /// <summary>
    /// Console.SetOut is not restored afterwards, so any later console writes in the process also
    /// land in this writer.
    /// </summary>
    private static string Run(params string[] args)
    {
        var console = new StringWriter();
        Console.SetOut(console);
        MMAin.Main(args);
        return console.ToString();
    }

    /// <summary>
    /// A new GUID-named folder keeps the ReportManager.log written beside the report from mixing
    /// with other runs.
    /// </summary>
    private static string NewReport(string text)
    {
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(folder);
        string report = Path.Combine(folder, "report.txt");
        File.WriteAllText(report, text);
        return report;
    }

    [Fact]
    public void VerPrintsTheVersionLineAndCopiesIt()
    {
        Assert.Equal(VersionLine, Run("-ver").Trim());
        Assert.Equal(VersionLine, Clipboard.GetText());
        Assert.Equal(-1, Environment.ExitCode);
    }

    [Fact]
    public void VersionListsTheProgramFiles()
    {
        string output = Run("-version");
        Assert.StartsWith(VersionLine, output);
        Assert.Contains("ReportManager.exe\r\nCompany Name: renreto", output);
    }

    [Fact]
    public void HelpPrintsTheUsage()
    {
        Assert.Contains("ReportManager no params | -ver | -version | -vergrp | -versiongrp | -? | -h | -help | -helpgrp | file_RM_name", Run("-h"));
    }

    [Fact]
    public void NoArgumentEndsWithMinusOne()
    {
        Assert.StartsWith(VersionLine, Run());
        Assert.Equal(-1, Environment.ExitCode);
    }

    [Fact]
    public void ReportFileIsAnalysedIntoTheLogBesideIt()
    {
        // Five lines result: the trailing newline adds none. The blank line is counted as read but
        // skipped when grouping, leaving "disk full" 3 times and "net down" once. The expected
        // lines carry no timestamp prefix.
        string report = NewReport("disk full\nnet down\n\ndisk full\ndisk full\n");
        Run(report);
        Assert.Equal(0, Environment.ExitCode);
        string log = Path.Combine(Path.GetDirectoryName(report), "ReportManager.log");
        Assert.Equal(new[] { "3 x disk full", "1 x net down", "Lines read: 5, distinct messages: 2" }, File.ReadAllLines(log));
    }

    [Fact]
    public void MissingFileEndsWithMinusOneAndNoLog()
    {
        string report = NewReport("");
        // The folder still exists but the file is gone, so only the missing file is tested.
        File.Delete(report);
        Run(report);
        Assert.Equal(-1, Environment.ExitCode);
        Assert.False(File.Exists(Path.Combine(Path.GetDirectoryName(report), "ReportManager.log")));
    }

    [Fact]
    public void EmptyReportEndsWithMinusOne()
    {
        string empty = NewReport("");
        Run(empty);
        Assert.Equal(-1, Environment.ExitCode);
        // A valid second report does not change the -1 outcome.
        Run(empty, NewReport("disk full\n"));
        Assert.Equal(-1, Environment.ExitCode);
    }

    [Fact]
    public void OptionBeforeAFileLeavesTheFileAlone()
    {
        string report = NewReport("disk full\n");
        // With the option first, the report path is not analysed, so no log appears.
        Run("-ver", report);
        Assert.False(File.Exists(Path.Combine(Path.GetDirectoryName(report), "ReportManager.log")));
    }
}
