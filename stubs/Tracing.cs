// Stand-in for the maker's tracing library SWConfigDataSharedLib.Tracing: time-stamped lines,
// for the levels the TraceSwitch allows, written to a trace file in GetCurrentTraceFolder().
using System;
using System.Diagnostics;
using System.IO;

namespace SWConfigDataSharedLib.Tracing
{
    public class STraceInfo
    {
        private readonly TraceSwitch traceSwitch;
        private readonly string frame;

        public STraceInfo(TraceSwitch traceSwitchLogDevice, Type frameType, bool traceObjectInstance)
        {
            traceSwitch = traceSwitchLogDevice;
            frame = frameType.Name;
        }

        public void TraceVerbose(string message) => Write(TraceLevel.Verbose, null, message);
        public void TraceVerbose(string method, string message) => Write(TraceLevel.Verbose, method, message);
        public void TraceInfo(string message) => Write(TraceLevel.Info, null, message);
        public void TraceInfo(string method, string message) => Write(TraceLevel.Info, method, message);
        public void TraceWarning(string message) => Write(TraceLevel.Warning, null, message);
        public void TraceWarning(string method, string message) => Write(TraceLevel.Warning, method, message);
        public void TraceError(string message) => Write(TraceLevel.Error, null, message);
        public void TraceError(string method, string message) => Write(TraceLevel.Error, method, message);
        public void TraceError(Exception exception) => Write(TraceLevel.Error, null, exception.Message);

        public void TraceException(Exception exception, bool withStackTrace = true) =>
            Write(TraceLevel.Error, null, withStackTrace ? exception.ToString() : exception.Message);

        public void TraceExceptionStackTraceOnVerbose(Exception exception) =>
            Write(TraceLevel.Verbose, null, exception.ToString());

        public void WriteBlock(TraceLevel level, string block) => Write(level, null, block);

        private void Write(TraceLevel level, string method, string message)
        {
            if (traceSwitch.Level >= level)
            {
                STrace.WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {level,-7} {frame}.{method ?? "-"}: {message}");
            }
        }
    }

    public static class STrace
    {
        private static readonly object sync = new object();

        public static DirectoryInfo GetCurrentTraceFolder() =>
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Traces"));

        public static void WriteBlock(STraceInfo logger, TraceLevel level, string block) => logger.WriteBlock(level, block);

        internal static void WriteLine(string line)
        {
            lock (sync)
            {
                var file = Path.Combine(GetCurrentTraceFolder().FullName, Process.GetCurrentProcess().ProcessName + ".trc");
                File.AppendAllText(file, line + Environment.NewLine);
            }
        }
    }
}
