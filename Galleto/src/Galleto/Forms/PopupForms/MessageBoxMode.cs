/*
 * Names the three modes a popup message box can be shown in.
 */
namespace Galleto.Forms.PopupForms
{
    public enum MessageBoxMode
    {
        Information,
        YesNo,
        Input
    }
}
