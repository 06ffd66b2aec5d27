/*
 * Chooses the shared logger the program writes through. ActiveLogType defaults to App on first
 * read, and Instance returns the lazily created AppLogger singleton for App or the SyncLogger
 * singleton for any other type.
 */
using Galleto.Types.Enums;

namespace Galleto
{
	public enum LogLevel
	{
		Debug,
		Info,
		Warning,
		Error,
		Critical,
		/// <summary>
		/// Information, INFO and ERROR are aliases that hold the same values as Info and Error, so
		/// Log treats them identically.
		/// </summary>
		Information = Info,
		INFO = Info,
		ERROR = Error,
	}

	public static class ActiveLogger
	{
		private static EnumLogType? activeLogType = null;
		public static EnumLogType ActiveLogType
		{
			get
			{ 
				if (!activeLogType.HasValue)
				{
					activeLogType = EnumLogType.App;
				}
				return activeLogType.Value;
			}
			set { activeLogType = value; }
		}
		public static BaseLogger Instance
		{
			get
			{
				if (ActiveLogType == EnumLogType.App)
				{
					return AppLogger.Instance;
				}
				else
				{
					return SyncLogger.Instance;
				}
			}
		}
	}
	public class AppLogger: BaseLogger
	{
		private static AppLogger instance = null;
		public static AppLogger Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new AppLogger();
				}
				return instance;
			}
		}
	}

	public class SyncLogger : BaseLogger
	{
		private static SyncLogger instance = null;
		public static SyncLogger Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new SyncLogger();
				}
				return instance;
			}
		}
	}
}
