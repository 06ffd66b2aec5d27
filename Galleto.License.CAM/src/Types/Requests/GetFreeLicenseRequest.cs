/*
 * Request for a free license, tied by its attribute to GetFreeLicenseMethod. It sends a
 * pricing-term identifier, an optional endpoint count, a machine code and an email as data nodes,
 * plus a LicenseKeyInfo object node.
 */
using Galleto.License.CAM.AbstractClasses;
using Galleto.License.CAM.Attributes;
using Galleto.License.CAM.Methods;
using Galleto.License.CAM.Extenders;
using Galleto.License.CAM.Types.Common;

namespace Galleto.License.CAM.Types.Requests
{
    [WebApiMethodType(MethodType = typeof(GetFreeLicenseMethod))]
    public class GetFreeLicenseRequest : WebApiRequest
    {
        public GetFreeLicenseRequest(string camHostname, string secretPhrase, string webApiLogin)
            : base(camHostname, secretPhrase, webApiLogin)
        {
        }

        private string pricingTermIdentifier;

        [RequestDataNode()]
        public string PricingTermIdentifier
        {
            get { return pricingTermIdentifier; }
            set { pricingTermIdentifier = value; }
        }
        private int? endPoints;

        /// <summary>
        /// Nullable, so an unset count is null rather than 0.
        /// </summary>
        [RequestDataNode()]
        public int? EndPoints
        {
            get { return endPoints; }
            set { endPoints = value; }
        }
        private string machineCode;

        [RequestDataNode()]
        public string MachineCode
        {
            get { return machineCode; }
            set { machineCode = value; }
        }
        private string email;

        [RequestDataNode()]
        public string Email
        {
            get { return email; }
            set { email = value; }
        }
        private LicenseKeyInfo licenseKeyInfo;

        [RequestObjectNode()]
        public LicenseKeyInfo LicenseKeyInfo
        {
            get
            {
                // Created on first read, so the object node is never null and its members can be
                // set directly on the property, for example its Version.
                if (licenseKeyInfo == null)
                {
                    licenseKeyInfo = new LicenseKeyInfo();
                }

                return licenseKeyInfo;
            }
            set { licenseKeyInfo = value; }
        }
    }
}
