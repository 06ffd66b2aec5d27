/*
 * Sends a subscription ID and license key as flat values, and user and address details as nested
 * elements. The attribute routes it through UpdateUserDetailsMethod when passed to CamHelper. Only
 * properties that are set are written, so partial updates send just the supplied fields.
 */
using Galleto.License.CAM.Attributes;
using Galleto.License.CAM.Methods;
using Galleto.License.CAM.AbstractClasses;
using Galleto.License.CAM.Types.Common;

namespace Galleto.License.CAM.Types.Requests
{
    [WebApiMethodType(MethodType = typeof(UpdateUserDetailsMethod))]
    public class UpdateUserDetailsRequest : WebApiRequest
    {
		private string subscriptionID;
		private string licenseKey;
		private User user;
		private Address address;
        
        public UpdateUserDetailsRequest(string camHostname, string secretPhrase, string webApiLogin)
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

		[RequestObjectNode]
        public User User
        {
            get { return user; }
            set { user = value; }
        }

		[RequestObjectNode]
        public Address Address
        {
            get { return address; }
            set { address = value; }
        }

	}
}
