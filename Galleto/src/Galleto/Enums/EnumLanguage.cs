/*
 * Lists the interface languages; each carries its native display name in a Description attribute
 * and a fixed integer value.
 */
using System.ComponentModel;

namespace Galleto.Enums
{
    public enum EnumLanguage
    {
        [Description("English")]
        English = 0,
        [Description("Deutsch")]
        German = 1,
        [Description("Türkçe")]
        Turkish = 2,
        [Description("Français")]
        French = 3,
        [Description("Español")]
        Spanish = 4
    }
}
