/*
 * Names three mail kinds. Numbering starts at one, so a default zero matches none of them.
 */
namespace Galleto.Helpers
{
    public enum MailType
    {
        Information = 1,
        Exception = 2,
        Support = 3
    }
}
