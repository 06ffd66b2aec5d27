/*
 * Binds the customer license request and response types to the
 * 'signup_service/get_license_for_customer' path under the request's host.
 */
using Galleto.License.CAM.Types.Requests;
using Galleto.License.CAM.Types.Responses;
using Galleto.License.CAM.AbstractClasses;

namespace Galleto.License.CAM.Methods
{
    internal class GetLicenseForCustomerMethod : WebApiMethod<GetLicenseForCustomerRequest, GetLicenseForCustomerResponse>
    {
        public override string MethodName
        {
            get { return "signup_service/get_license_for_customer"; }
        }
    }
}
