/*
 * Separates application log entries from sync log entries; App is zero.
 */
namespace Galleto.Types.Enums
{
    public enum EnumLogType
    {
        App = 0,
        Sync = 1,
    }
}
