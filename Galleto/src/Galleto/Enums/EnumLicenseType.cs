/*
 * Names the three license kinds. Numbering starts at one, so a default zero matches none of them.
 */
namespace Galleto.Enums
{
    public enum EnumLicenseType
    {
        Trial = 1,
        Cam = 2,
        Reseller = 3
    }
}
