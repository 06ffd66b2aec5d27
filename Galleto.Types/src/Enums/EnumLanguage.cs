/*
 * Interface languages numbered from 1; each Description holds the language's own name for itself.
 */
using System.ComponentModel;

namespace Galleto.Types.Enums
{
    public enum EnumLanguage
    {
        [Description("English")]
        English = 1,
        [Description("Deutsch")]
        German = 2,
        [Description("Türkçe")]
        Turkish = 3,
        [Description("Français")]
        French = 4,
        [Description("Español")]
        Spanish = 5,
    }
}
