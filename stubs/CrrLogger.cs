// Stand-in for the maker's crr logger library, which can't be had here: only what MMAin
// calls and what ReportManager's own work needs, written from those callers.
using System;
using System.IO;
using System.Linq;

namespace com.renreto.thermfw.dotnet.crr.logger
{
    public enum LoggerInfoLevelEnum
    {
        InfoLevelOn,
        InfoLevelOff
    }

    /// <summary>
    /// Accoda righe al file di log, al più Threshold righe per esecuzione
    /// </summary>
    public class Logger
    {
        private readonly string targetName;
        private int written;

        public Logger(string targetName)
        {
            this.targetName = targetName;
        }

        public LoggerInfoLevelEnum LoggerInfoLevel { get; set; } = LoggerInfoLevelEnum.InfoLevelOn;
        public int Threshold { get; set; } = int.MaxValue;

        public void Log(string message)
        {
            if (written >= Threshold)
                return;
            written++;
            string prefix = LoggerInfoLevel == LoggerInfoLevelEnum.InfoLevelOn ? DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " : "";
            File.AppendAllText(targetName, prefix + message + Environment.NewLine);
        }
    }

    public class Tracer
    {
        public Tracer(string targetName)
        {
            Logger = new Logger(targetName);
        }

        public Logger Logger { get; }
    }

    public class MexTracer
    {
        public MexTracer(string targetName)
        {
            Tracer = new Tracer(targetName);
        }

        public Tracer Tracer { get; }
    }
}

namespace com.renreto.thermfw.dotnet.crr.logger.samples
{
    public class ReportManager : MexTracer
    {
        public ReportManager(string targetName) : base(targetName)
        {
        }

        /// <summary>
        /// Registra quante volte compare ogni messaggio del report, poi i totali
        /// </summary>
        public bool ReportAnalisys(string inputFile)
        {
            string[] lines = File.ReadAllLines(inputFile);
            var messages = lines.Where(line => line.Length > 0).GroupBy(line => line).ToList();
            foreach (var message in messages)
                Tracer.Logger.Log(message.Count() + " x " + message.Key);
            Tracer.Logger.Log("Lines read: " + lines.Length + ", distinct messages: " + messages.Count);
            return messages.Count > 0;
        }
    }
}
