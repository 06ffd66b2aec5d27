/*
 * Pairs the user-details update request and response types with the method path
 * "signup_service/update_user_details" for the WebApiMethod base.
 */
using Galleto.License.CAM.AbstractClasses;
using Galleto.License.CAM.Types.Requests;
using Galleto.License.CAM.Types.Responses;

namespace Galleto.License.CAM.Methods
{
    internal class UpdateUserDetailsMethod : WebApiMethod<UpdateUserDetailsRequest, UpdateUserDetailsResponse>
    {
        public override string MethodName
        {
            get { return "signup_service/update_user_details"; }
        }
    }
}
