using System;
using System.Diagnostics;
using com.renreto.thermfw.dotnet.crr.logger.samples;
using com.renreto.thermfw.dotnet.crr.logger;

namespace com.renreto.thermfw.dotnet.reportmanager.app
{
    /// <summary>
    /// Command-line entry point. Options print version or help text; any other argument is taken as
    /// a report file to analyse.
    /// </summary>
    public static class MMAin
    {
        /// <summary>
        /// STAThread is required because the version and help commands use the clipboard and
        /// message boxes, which need a single-threaded apartment.
        /// </summary>
        [STAThread()]
        public static void Main(string[] args)
        {
            // Once any option has been seen, every later non-option argument is ignored. So "-ver
            // report.txt" analyses nothing, but in "report.txt -ver" the file is still analysed.
            bool NoOptionGiven = true;
            // Failure is the default. Only report files, all analysed successfully, turn it to 0;
            // option-only runs always end with -1.
            int ExitCode = -1;
            System.Environment.ExitCode = ExitCode;
            try
            {
                if (args.Length > 0)
                {
                    // Analizza le opzioni a linea di comando
                    for (int i = 0; i < args.Length; i++)
                    {
                        string arg = args[i];
                        // A null argument matches no option and reaches the default branch as a
                        // file name.
                        switch (arg ?? "")
                        {
                            case "-ver":
                                {
                                    CmdConsoleVersion(false);
                                    NoOptionGiven = false;
                                    break;
                                }

                            case "-version":
                                {
                                    CmdConsoleVersion(false, true);
                                    NoOptionGiven = false;
                                    break;
                                }

                            case "-vergrp":
                                {
                                    CmdConsoleVersion(true);
                                    NoOptionGiven = false;
                                    break;
                                }

                            case "-versiongrp":
                                {
                                    CmdConsoleVersion(true, true);
                                    NoOptionGiven = false;
                                    break;
                                }

                            case "-?":
                            case "-h":
                            case "-help":
                                {
                                    CmdConsoleHelp(false);
                                    NoOptionGiven = false;
                                    break;
                                }

                            case "-helpgrp":
                                {
                                    CmdConsoleHelp(true);
                                    NoOptionGiven = false;
                                    break;
                                }

                            default:
                                {
                                    if (NoOptionGiven)
                                    {
                                        string[] argv = new string[] { arg };
                                        // A failure sticks. The first file sets the code, and each
                                        // later file keeps 0 only if every earlier one succeeded.
                                        // For example, ok, fail, ok ends at -1.
                                        if (CmdExecute(argv) && (i == 0 || ExitCode == 0))
                                            ExitCode = 0;
                                        else
                                            ExitCode = -1;
                                    }

                                    break;
                                }
                        }
                    }

                    // Returning from inside try still runs the finally block, which publishes
                    // ExitCode.
                    return;
                }
                else
                {
                    // With no arguments, the full version listing is printed and then an exception
                    // is thrown, so the catch prints the usage hint and the exit code stays -1.
                    CmdConsoleVersion(false, true);
                    throw new ArgumentException("Invalid params. Run with -? or -helpgrp option to get an help.");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                ExitCode = -1;
            }
            finally
            {
                System.Environment.ExitCode = ExitCode;
            }
        }

        /// <summary>
        /// Stampa in finestra console tutte  
        /// informazioni determinate a runtime sull'applicazione
        /// </summary>
        /// <param name="grp">Output se true su msgbox delle info, altrimenti su console</param>
        /// <param name="all">Output se true su msgbox delle info di tutte le univoche dll, altrimenti solo sull'exe</param>
        public static void CmdConsoleVersion(bool grp, bool all = false)
        {
            System.Collections.ObjectModel.ReadOnlyCollection<string> Myfiles;
            FileVersionInfo MyVersionInfo;
            string verInfo = My.MyProject.Application.Info.ProductName + " v " + My.MyProject.Application.Info.Version.ToString() + " - " + My.MyProject.Application.Info.CompanyName + " (C) " + My.MyProject.Application.Info.Copyright;
            if (all)
            {
                // Only files directly in the application folder are listed, not its subfolders.
                Myfiles = My.MyProject.Computer.FileSystem.GetFiles(My.MyProject.Application.Info.DirectoryPath);
                if (Myfiles != null)
                {
                    foreach (string Filename in Myfiles)
                    {
                        // Each file block starts with a separator and its last line has no
                        // trailing line break, so the text never ends with a newline.
                        verInfo += "\r\n========== = = = = = ==========\r\n";
                        MyVersionInfo = FileVersionInfo.GetVersionInfo(Filename);
                        verInfo += "File Name: " + MyVersionInfo.FileName + "\r\n";
                        verInfo += "Company Name: " + MyVersionInfo.CompanyName + "\r\n";
                        verInfo += "File Description: " + MyVersionInfo.FileDescription + "\r\n";
                        verInfo += "File Version: " + MyVersionInfo.FileVersion + "\r\n";
                        verInfo += "File Language: " + MyVersionInfo.Language + "\r\n";
                        verInfo += "File Product Name: " + MyVersionInfo.ProductName + "\r\n";
                        verInfo += "File Product Version: " + MyVersionInfo.ProductVersion;
                        MyVersionInfo = null;
                    }
                }
            }

            // The text is copied to the clipboard in both modes, before it is shown.
            My.MyProject.Computer.Clipboard.SetText(verInfo);
            if (grp)
            {
                // The message box blocks until it is dismissed, so a -vergrp run waits for the
                // user.
                System.Windows.Forms.MessageBox.Show(verInfo, "Versione Info", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly, false);
            }
            else
            {
                Console.WriteLine(verInfo);
            }
        }

        /// <summary>
        /// stampa in finestra console un help sui comandi (params) disponibili per usare l'eseguibile
        /// </summary>
        public static void CmdConsoleHelp(bool grp)
        {
            string helpInfo = My.MyProject.Application.Info.ProductName + " v " + My.MyProject.Application.Info.Version.ToString() + " - " + My.MyProject.Application.Info.CompanyName + " (C) " + My.MyProject.Application.Info.Copyright + "\r\n\r\n" + My.MyProject.Application.Info.AssemblyName + " no params | -ver | -version | -vergrp | -versiongrp | -? | -h | -help | -helpgrp | file_RM_name\r\n\r\nno params : in assenza di parametri è come se si lanciasse con -version, ma in più viene generata un'eccezione\r\n-ver per aver informazioni sulla versione a console (e in clipboard)\r\n-version per aver informazioni sulla versione a console (e in clipboard) di tutti i file dell'applicazione\r\n-vergrp come -ver, ma in msgbox\r\n-versiongrp come -version, ma in msgbox\r\n-? o -h o-help per avere questo help a console (e in clipboard)\r\n -helpgrp come -?, ma in msgbox\r\nfile_RM_name per passare il RM\r\n\r\nSolamente con file_RM_name l'esecuzione restituisce l'exitcode 0; altrimenti, -1.";
            My.MyProject.Computer.Clipboard.SetText(helpInfo);
            if (grp)
            {
                System.Windows.Forms.MessageBox.Show(helpInfo, "Help", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly, false);
            }
            else
            {
                Console.WriteLine(helpInfo);
            }
        }

        /// <summary>
        /// Execute Report Manager by cmd params
        /// </summary>
        public static bool CmdExecute(string[] @params)
        {
            bool retVal = false;
            try
            {
                string inputFile = @params[0];
                // The log goes beside the input file and is named after the assembly. For example,
                // C:\data\report.txt with assembly ReportManager gives C:\data\ReportManager.log.
                string logTargetNameRM = My.MyProject.Computer.FileSystem.GetFileInfo(inputFile).DirectoryName + @"\" + GetLogTargetName();
                int maxLines = 500000;
                var reportManager = new ReportManager(logTargetNameRM);
                reportManager.Tracer.Logger.LoggerInfoLevel = LoggerInfoLevelEnum.InfoLevelOff;
                // The threshold is 8 × 500000 = 4,000,000.
                reportManager.Tracer.Logger.Threshold = 8 * maxLines;
                // Only the first element of params is used.
                if (reportManager.ReportAnalisys(inputFile))
                {
                    retVal = true;
                }
                else
                {
                    retVal = false;
                }
            }
            catch (Exception ex)
            {
                // Any exception is printed and reported as false, never rethrown to Main.
                Console.WriteLine(ex.Message);
            }

            return retVal;
        }

        /// <summary>
        /// Ritorna il nome del file di log 
        /// </summary>
        public static string GetLogTargetName()
        {
            return My.MyProject.Application.Info.AssemblyName + ".log";
        }
    }
}
