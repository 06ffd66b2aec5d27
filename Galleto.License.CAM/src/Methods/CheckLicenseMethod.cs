/*
 * Pairs the check-license request and response types with the method path
 * "signup_service/check_license" for the WebApiMethod base.
 */
using Galleto.License.CAM.AbstractClasses;
using Galleto.License.CAM.Types.Requests;
using Galleto.License.CAM.Types.Responses;

namespace Galleto.License.CAM.Methods
{
    internal class CheckLicenseMethod : WebApiMethod<CheckLicenseRequest, CheckLicenseResponse>
    {
        public override string MethodName
        {
            get { return "signup_service/check_license"; }
        }
    }
}
