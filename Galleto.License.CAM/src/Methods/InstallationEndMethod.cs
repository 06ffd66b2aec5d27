/*
 * Binds the installation-end request and response types to the 'signup_service/installation_end'
 * path under the request's host.
 */
using Galleto.License.CAM.Types.Requests;
using Galleto.License.CAM.Types.Responses;
using Galleto.License.CAM.AbstractClasses;

namespace Galleto.License.CAM.Methods
{
    internal class InstallationEndMethod : WebApiMethod<InstallationEndRequest, InstallationEndResponse>
    {
        public override string MethodName
        {
            get { return "signup_service/installation_end"; }
        } 
    }
}
