/*
 * Checks that SyncLogger writes to <dir>/sync.log only after Initialize. A message logged before
 * Initialize must not be in the file. The information line and the logged exception must be, each
 * with its level prefix. NLog is flushed before the file is read, and the temp folder is deleted
 * however the test ends.
 */
using System;
using System.IO;
using Xunit;

namespace Galleto.Library.Tests
{
    // Galleto.Logger: a logger writes its entries to <dir>/<name>.log once initialized
    public class LoggerTests
    {
        [Fact]
        public void LoggerWritesToItsFileAfterInitialize()
        {
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            try
            {
                // Logged before Initialize, so it must not reach the file.
                SyncLogger.Instance.Log("before initialize");
                SyncLogger.Instance.Initialize("sync", dir);
                SyncLogger.Instance.Log("sync started", LogLevel.Information);
                SyncLogger.Instance.LogException(new InvalidOperationException("server refused"));
                // Flushes NLog's targets so the file holds every entry when it is read.
                NLog.LogManager.Flush();

                var text = File.ReadAllText(Path.Combine(dir, "sync.log"));
                Assert.Contains("INFO : ", text);
                Assert.Contains("sync started", text);
                Assert.Contains("ERROR : ", text);
                Assert.Contains("Exception: server refused", text);
                Assert.DoesNotContain("before initialize", text);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
