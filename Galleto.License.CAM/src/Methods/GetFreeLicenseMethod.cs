/*
 * Pairs the free-license request and response types with the method path
 * "signup_service/get_free_license" for the WebApiMethod base.
 */
using Galleto.License.CAM.AbstractClasses;
using Galleto.License.CAM.Types.Requests;
using Galleto.License.CAM.Types.Responses;

namespace Galleto.License.CAM.Methods
{
    internal class GetFreeLicenseMethod : WebApiMethod<GetFreeLicenseRequest, GetFreeLicenseResponse>
    {
        public override string MethodName
        {
            get { return "signup_service/get_free_license"; }
        }
    }
}
