/*
 * Names three connection types numbered from 1, with no zero member.
 */
namespace Galleto.Types.Enums
{
    public enum EnumConnectionType
    {
        Folder = 1,
        Dav = 2,
        AutoDiscovery = 3,
    }
}
