/*
 * Error codes where Success is 0 and ReachedMaximumEndpoints is 36.
 */
namespace Galleto.Helpers
{
    public enum EnumCamErrorCodes
    {
        Success,
        ReachedMaximumEndpoints = 36
    }
}
