/*
 * Writes log entries through an NLog logger that Initialize builds. Initialize stores the
 * directory, deletes files older than 30 days from it, and then adds a file target and rule named
 * after logName to the shared NLog configuration. Every write goes through Log, which drops
 * entries until Initialize has run. The module and exception helpers add a prefix or split the
 * text into several entries before calling it.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using NLog;
using NLog.Config;
using NLog.Targets;

namespace Galleto
{
	/// <summary>
	/// Offers a way to reg levels, log exceptions, save logfiles and rotate them
	/// </summary>
	public abstract class BaseLogger
	{
		protected bool _initialized;
		protected NLog.Logger _logger;

		private string logDirectory;

		public void Initialize(string logName, string logDirectory)
		{
			this.logDirectory = logDirectory;

			// This step needs logDirectory to be set first, because DeleteOldLogFiles reads that
			// field.
			DeleteOldLogFiles();

			CreateLogConfig(logName);

			_initialized = true;
		}

		private void CreateLogConfig(string logName)
		{
			var fileName = logName + ".log";
			
			if (NLog.LogManager.Configuration == null)
			{
				NLog.LogManager.Configuration = new LoggingConfiguration();
			}
			var fileTarget = new FileTarget();
			NLog.LogManager.Configuration.AddTarget(logName, fileTarget);
			fileTarget.Name = logName;
			fileTarget.FileName = Path.Combine(logDirectory, fileName);
			fileTarget.Layout = "${level:uppercase=true} : ${date:format=dd.MM.yyyy HH\\:mm\\:ss.fff} : ${message}";
			// Files roll over once they pass 1 MiB (1,048,576 bytes), and archives are named by
			// date plus a sequence number.
			fileTarget.ArchiveAboveSize = 1024 * 1024;
			fileTarget.ArchiveNumbering = ArchiveNumberingMode.DateAndSequence;
			// Only events at Info or above from the logger named logName reach this file, so Debug
			// entries are filtered out.
			var rule = new NLog.Config.LoggingRule(logName, NLog.LogLevel.Info, fileTarget);
			NLog.LogManager.Configuration.LoggingRules.Add(rule);
			// Reassigning the configuration to itself makes NLog apply the target and rule added
			// above.
			NLog.LogManager.Configuration = NLog.LogManager.Configuration;

			_logger = NLog.LogManager.GetLogger(logName);
		}

		public void ModuleLog(string entry, string moduleId, LogLevel level = LogLevel.Info)
		{
			// A null or empty moduleId leaves the entry unchanged; otherwise moduleId "M1" turns
			// "text" into "M1 text".
			if (!string.IsNullOrEmpty(moduleId))
			{
				entry = string.Format("{0} {1}", moduleId, entry);
			}

			Log(entry, level);
		}

		public void ModuleLogException(Exception e, string moduleId)
		{
			ModuleLog(string.Format("Exception: {0}", e.Message), moduleId, LogLevel.Error);

			if (e.InnerException != null)
			{
				ModuleLog(string.Format("Inner exception: {0}", e.InnerException.Message), moduleId, LogLevel.Error);
			}

			// e.ToString() contains the type, message and stack trace, so the message appears
			// again in this entry.
			ModuleLog(string.Format("Stack trace: {0}", e.ToString()), moduleId, LogLevel.Error);
		}

		public void Log(string entry, LogLevel level = LogLevel.Info)
		{
		    if (!_initialized)
		    {
		        return;
		    }

		    switch (level)
			{
				case LogLevel.Debug:
                    _logger.Debug(entry);
					break;

				case LogLevel.Info:
					_logger.Info(entry);
					break;

				case LogLevel.Warning:
					_logger.Warn(entry);
					break;

				case LogLevel.Error:
					_logger.Error(entry);
					break;

				case LogLevel.Critical:
					_logger.Fatal(entry);
					break;

				default:
					_logger.Info(entry);
					break;
			}
		}

		public void LogException(Exception e)
		{
			Log(string.Format("Exception: {0}", e.Message), LogLevel.Error);

			if (e.InnerException != null)
			{
				Log(string.Format("Inner exception: {0}", e.InnerException.Message), LogLevel.Error);
			}

			Log(string.Format("Stack trace: {0}", e.ToString()), LogLevel.Error);
		}

		public void LogObject(object obj)
		{
			Log(JsonConvert.SerializeObject(obj), LogLevel.Info);
		}

		public void DeleteOldLogFiles()
		{
			try
			{
				Directory.CreateDirectory(logDirectory);
				var logFiles = Directory.GetFiles(logDirectory);
				foreach (var logFile in logFiles)
				{
					var fi = new FileInfo(logFile);
					// Every file in the directory is checked, not only .log files, by comparing
					// its local last-write time with the time 30 days ago.
					if (fi.LastWriteTime < DateTime.Now.AddDays(-30))
					{
						fi.Delete();
					}
				}
			}
			catch { }
		}
	}
}
