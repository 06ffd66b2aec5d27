using System.IO;
using Galleto.Types.Enums;

namespace Galleto.Helpers
{
    /// <summary>
    /// Reads and clears the log files that AppLogger (errors) and SyncLogger write
    /// </summary>
    public static class LoggingHelper
    {
        private static string SyncLogFile
        {
            get { return Path.Combine(GlobalVariable.LogPath, EnumLogType.Sync + ".log"); }
        }

        private static string ErrorLogFile
        {
            get { return Path.Combine(GlobalVariable.LogPath, EnumLogType.App + ".log"); }
        }

        public static string GetSyncLogs()
        {
            return ReadLog(SyncLogFile);
        }

        public static string GetErrorLogs()
        {
            return ReadLog(ErrorLogFile);
        }

        public static void ClearSyncLog()
        {
            ClearLog(SyncLogFile);
        }

        public static void ClearErrorLog()
        {
            ClearLog(ErrorLogFile);
        }

        private static string ReadLog(string file)
        {
            if (!File.Exists(file))
            {
                return string.Empty;
            }

            using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

        private static void ClearLog(string file)
        {
            if (File.Exists(file))
            {
                // the loggers keep their files open and would write on at the old length: applying
                // their configuration again closes the files, so the next line starts the emptied file
                NLog.LogManager.Configuration = NLog.LogManager.Configuration;
                using (new FileStream(file, FileMode.Truncate, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete))
                {
                }
            }
        }
    }
}
