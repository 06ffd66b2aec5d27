/*
 * Settings categories with explicit values 1 to 5; none maps to zero.
 */
namespace Galleto.Forms
{
    public enum SettingType
    {
        General = 1,
        Sync = 2,
        Proxy = 3,
        Outlook = 4,
        SSLTLS = 5
    }
}
