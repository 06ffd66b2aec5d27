/*
 * Request for the license check, tied by its attribute to CheckLicenseMethod. It adds a
 * subscription ID, license key, remote IP, machine code and computer title to the base fields,
 * each as a data node.
 */
using Galleto.License.CAM.AbstractClasses;
using Galleto.License.CAM.Attributes;
using Galleto.License.CAM.Methods;

namespace Galleto.License.CAM.Types.Requests
{
    [WebApiMethodType(MethodType = typeof(CheckLicenseMethod))]
    public class CheckLicenseRequest : WebApiRequest
    {
        /// <summary>
        /// The three base values are only stored; a blank one throws when it is first read.
        /// </summary>
        public CheckLicenseRequest(string camHostname, string secretPhrase, string webApiLogin)
            : base(camHostname, secretPhrase, webApiLogin)
        {
        }

        private string subscriptionID;

        [RequestDataNode()]
        public string SubscriptionID
        {
            get { return subscriptionID; }
            set { subscriptionID = value; }
        }
        private string licenseKey;

        [RequestDataNode()]
        public string LicenseKey
        {
            get { return licenseKey; }
            set { licenseKey = value; }
        }
        private string remoteIp;

        [RequestDataNode()]
        public string RemoteIp
        {
            get { return remoteIp; }
            set { remoteIp = value; }
        }
        private string machineCode;

        [RequestDataNode()]
        public string MachineCode
        {
            get { return machineCode; }
            set { machineCode = value; }
        }
        private string computerTitle;

        [RequestDataNode()]
        public string ComputerTitle
        {
            get { return computerTitle; }
            set { computerTitle = value; }
        }
        private bool? checkMachineCodes;

        /// <summary>
        /// Nullable here, so an unset flag is null rather than false, unlike in
        /// CheckLicenseKeyRequest.
        /// </summary>
        [RequestDataNode()]
        public bool? CheckMachineCodes
        {
            get { return checkMachineCodes; }
            set { checkMachineCodes = value; }
        }
        private int? affiliateID;

        /// <summary>
        /// Likewise null when unset rather than 0.
        /// </summary>
        [RequestDataNode()]
        public int? AffiliateID
        {
            get { return affiliateID; }
            set { affiliateID = value; }
        }
    }
}
