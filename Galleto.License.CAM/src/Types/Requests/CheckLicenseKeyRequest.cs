/*
 * Request for the license-key check. Its WebApiMethodType attribute ties it to
 * CheckLicenseKeyMethod, and the constructor passes the host, secret phrase and login to the base.
 * Each property carries a data-node or object-node marker for the XML body. License details travel
 * in a nested LicenseKeyInfo object.
 */
using System;
using Galleto.License.CAM.Extenders;
using Galleto.License.CAM.AbstractClasses;
using Galleto.License.CAM.Attributes;
using Galleto.License.CAM.Methods;
using Galleto.License.CAM.Types.Common;

namespace Galleto.License.CAM.Types.Requests
{
    [WebApiMethodType(MethodType = typeof(CheckLicenseKeyMethod))]
    public class CheckLicenseKeyRequest : WebApiRequest
    {
        public CheckLicenseKeyRequest(string camHostname, string secretPhrase, string webApiLogin)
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
        private bool checkMachineCodes;

        /// <summary>
        /// Non-nullable, so it is false unless set; in CheckLicenseRequest the same flag is
        /// nullable.
        /// </summary>
        [RequestDataNode()]
        public bool CheckMachineCodes
        {
            get { return checkMachineCodes; }
            set { checkMachineCodes = value; }
        }
        private int affiliateID;

        /// <summary>
        /// Also non-nullable, so an unset value is 0.
        /// </summary>
        [RequestDataNode()]
        public int AffiliateID
        {
            get { return affiliateID; }
            set { affiliateID = value; }
        }
        private DateTime? firstInstallationDate;

        /// <summary>
        /// Nullable, so an unset date stays null rather than DateTime's default value.
        /// </summary>
        [RequestDataNode()]
        public DateTime? FirstInstallationDate
        {
            get { return firstInstallationDate; }
            set { firstInstallationDate = value; }
        }
        private string productIdentifier;

        [RequestDataNode()]
        public string ProductIdentifier
        {
            get { return productIdentifier; }
            set { productIdentifier = value; }
        }
        private LicenseKeyInfo licenseKeyInfo;

        [RequestObjectNode()]
        public LicenseKeyInfo LicenseKeyInfo 
        {
            get 
            {
                // Created on first read, so this getter never returns null and callers can set its
                // members without assigning an object. Assigning null only gets a fresh empty
                // object on the next read.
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
