/*
 * Tells a generic DAV server apart from Gmail, numbered from 1.
 */
namespace Galleto.Types.Enums
{
    public enum EnumServerType
    {
        Dav = 1,
        Gmail = 2
    }
}
