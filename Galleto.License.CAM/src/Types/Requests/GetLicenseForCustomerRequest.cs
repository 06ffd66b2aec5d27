/*
 * Request for a customer's license, tied by its attribute to GetLicenseForCustomerMethod. It sends
 * a license key, a machine code and an optional check flag as data nodes. License, user and
 * address details go as object nodes.
 */
using Galleto.License.CAM.AbstractClasses;
using Galleto.License.CAM.Attributes;
using Galleto.License.CAM.Extenders;
using Galleto.License.CAM.Methods;
using Galleto.License.CAM.Types.Common;

namespace Galleto.License.CAM.Types.Requests
{
    [WebApiMethodType(MethodType = typeof(GetLicenseForCustomerMethod))]
    public class GetLicenseForCustomerRequest : WebApiRequest
    {
        public GetLicenseForCustomerRequest(string camHostname, string secretPhrase, string webApiLogin)
            : base(camHostname, secretPhrase, webApiLogin)
        {
        }

        private string licenseKey;

        [RequestDataNode()]
        public string LicenseKey
        {
            get { return licenseKey; }
            set { licenseKey = value; }
        }
        private string machineCode;

        [RequestDataNode()]
        public string MachineCode
        {
            get { return machineCode; }
            set { machineCode = value; }
        }
        private bool? checkMachineCodes;

        /// <summary>
        /// Nullable, so an unset flag is null rather than false.
        /// </summary>
        [RequestDataNode()]
        public bool? CheckMachineCodes
        {
            get { return checkMachineCodes; }
            set { checkMachineCodes = value; }
        }
        private LicenseKeyInfo licenseKeyInfo;

        [RequestObjectNode()]
        public LicenseKeyInfo LicenseKeyInfo
        {
            get
            {
                // Only this object is created on demand; User and Address stay null until
                // assigned.
                if (licenseKeyInfo == null)
                {
                    licenseKeyInfo = new LicenseKeyInfo();
                }

                return licenseKeyInfo;
            }
            set { licenseKeyInfo = value; }
        }
        private User user;

        [RequestObjectNode()]
        public User User
        {
            get { return user; }
            set { user = value; }
        }
        private Address address;

        /// <summary>
        /// Uses the postal Address type from the common types, not PhysicalAddress.
        /// </summary>
        [RequestObjectNode()]
        public Address Address
        {
            get { return address; }
            set { address = value; }
        }
    }
}
