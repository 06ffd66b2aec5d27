/*
 * File formats given as Type; the stub's SaveAs and Import ignore that argument.
 */
namespace Redemption
{
    public enum rdoSaveAsType
    {
        olVCard = 6,
        olVCal = 7,
        olICal = 8,
        olVToDo = 1031
    }
}
