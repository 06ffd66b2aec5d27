/*
 * Carries the subscription ID, license key and machine code as flat children of the Data element.
 * Its WebApiMethodType attribute names InstallationEndMethod, which CamHelper instantiates to send
 * it. Properties left null are not sent.
 */
using Galleto.License.CAM.Attributes;
using Galleto.License.CAM.Methods;
using Galleto.License.CAM.AbstractClasses;
using Galleto.License.CAM.Types.Common;

namespace Galleto.License.CAM.Types.Requests
{
    [WebApiMethodType(MethodType = typeof(InstallationEndMethod))]
    public class InstallationEndRequest : WebApiRequest
    {
		private string subscriptionID;
		private string licenseKey;
		private string machineCode;
        
        public InstallationEndRequest(string camHostname, string secretPhrase, string webApiLogin)
            : base(camHostname, secretPhrase, webApiLogin) { }

		[RequestDataNode]
        public string SubscriptionID
        {
            get { return subscriptionID; }
            set { subscriptionID = value; }
        }

		[RequestDataNode]
        public string LicenseKey
        {
            get { return licenseKey; }
            set { licenseKey = value; }
        }

		[RequestDataNode]
        public string MachineCode
        {
            get { return machineCode; }
            set { machineCode = value; }
        }

	}
}
