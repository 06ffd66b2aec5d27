/*
 * Binds the license-key check request and response types to the 'signup_service/check_license_key'
 * path under the request's host.
 */
using Galleto.License.CAM.Types.Requests;
using Galleto.License.CAM.Types.Responses;
using Galleto.License.CAM.AbstractClasses;


namespace Galleto.License.CAM.Methods
{
    internal class CheckLicenseKeyMethod : WebApiMethod<CheckLicenseKeyRequest, CheckLicenseKeyResponse>
    {
        public override string MethodName
        {
            get { return "signup_service/check_license_key"; }
        } 
    }
}
