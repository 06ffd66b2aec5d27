/*
 * Lists the four kinds of message a popup can present.
 */
namespace Galleto.Forms.PopupForms
{
    public enum MessageType
    {
        Information,
        Error,
        Confirmation,
        Warning
    }
}
