/*
 * Receives the free-signup result. Its XmlRoot of "Data" matches the fragment DeSerializeResponse
 * cuts out of the reply. Valid and ActivationDate are bound as raw strings and exposed through
 * XmlIgnore typed properties that parse on every read, so malformed text fails only when read.
 * ExpirationDate is never null to callers.
 */
using Galleto.License.CAM.AbstractClasses;
using System.Xml.Serialization;
using Galleto.License.CAM.Types.Common;
using System;
using Galleto.License.CAM.Attributes;

namespace Galleto.License.CAM.Types.Responses
{
    [XmlRoot(ElementName = "Data")]
    public class SignupFreeResponse : WebApiResponse
    {
		private string invoiceNumber;
		private string orderNumber;
		private string login;
		private string password;
		private string licenseKey;
		private string subscriptionID;
		private string licenseType;
		private string productIdentifier;
		private ExpirationDate expirationDate;

        /// <summary>
        /// Boolean.Parse accepts "true" or "false" in any case, with surrounding whitespace. Other
        /// text, such as "1", throws FormatException on each read of Valid, and blank or missing
        /// text gives null.
        /// </summary>
        [XmlElement("Valid")]
        public string _Valid { get; set; }
        [XmlIgnore]
        public bool? Valid
        {
            get
            {
                if (!String.IsNullOrWhiteSpace(_Valid))
                {
                    return Boolean.Parse(_Valid);
                }
                return null;
            }
        }
        public string InvoiceNumber
        {
            get { return invoiceNumber; }
            set { invoiceNumber = value; }
        }

        public string OrderNumber
        {
            get { return orderNumber; }
            set { orderNumber = value; }
        }

        public string Login
        {
            get { return login; }
            set { login = value; }
        }

        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        public string LicenseKey
        {
            get { return licenseKey; }
            set { licenseKey = value; }
        }

        public string SubscriptionID
        {
            get { return subscriptionID; }
            set { subscriptionID = value; }
        }

        public string LicenseType
        {
            get { return licenseType; }
            set { licenseType = value; }
        }

        public string ProductIdentifier
        {
            get { return productIdentifier; }
            set { productIdentifier = value; }
        }

        [XmlElement("ActivationDate")]
        public string _ActivationDate { get; set; }
        [XmlIgnore]
        public DateTime? ActivationDate
        {
            get
            {
                // DateTime.Parse uses the current culture, so the same text may parse differently
                // or throw on machines with other settings.
                if (!String.IsNullOrWhiteSpace(_ActivationDate))
                {
                    return DateTime.Parse(_ActivationDate);
                }
                return null;
            }
        }
        public ExpirationDate ExpirationDate
        {
            get
            {
                // Created lazily so callers can read its members without a null check even when
                // the reply has no ExpirationDate element. Setting null only lasts until the next
                // get.
                if (expirationDate == null)
                {
                    expirationDate = new ExpirationDate();
                }
                return expirationDate;
            }
            set { expirationDate = value; }
        }
    }
}
