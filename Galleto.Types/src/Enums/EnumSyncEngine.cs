/*
 * Chooses between two sync engine versions, numbered 1 and 2.
 */
namespace Galleto.Types.Enums
{
    public enum EnumSyncEngine
    {
        V1 = 1,
        V2 = 2,
    }
}
