/*
 * Reply to a free-license request. The license key, invoice number, subscription ID, license type
 * and email arrive as plain strings, next to an expiration object with its own parsed dates.
 */
using System.Xml.Serialization;
using Galleto.License.CAM.AbstractClasses;
using Galleto.License.CAM.Types.Common;
using Galleto.License.CAM.Types.Requests;

namespace Galleto.License.CAM.Types.Responses
{
    /// <summary>
    /// Every response type shown uses the root name Data, so the type requested at deserialization,
    /// not the root element, decides the shape.
    /// </summary>
    [XmlRootAttribute(ElementName = "Data")]
    public class GetFreeLicenseResponse : WebApiResponse
    {
        private string licenseKey;

        /// <summary>
        /// To validate check code signature before return value!
        /// </summary>
        public string LicenseKey
        {
            get { return licenseKey; }
            set { licenseKey = value; }
        }
        private string invoiceNumber;

        public string InvoiceNumber
        {
            get { return invoiceNumber; }
            set { invoiceNumber = value; }
        }
        private string subscriptionID;

        public string SubscriptionID
        {
            get { return subscriptionID; }
            set { subscriptionID = value; }
        }
        private string licenseType;

        public string LicenseType
        {
            get { return licenseType; }
            set { licenseType = value; }
        }
        private string email;

        public string Email
        {
            get { return email; }
            set { email = value; }
        }
        private ExpirationDate expirationDate;

        /// <summary>
        /// To validate check code signature before return value!
        /// </summary>
        public ExpirationDate ExpirationDate
        {
            get
            {
                // Created on first read, so callers get an object whose dates read as null rather
                // than a null reference when none was set.
                if (expirationDate == null)
                {
                    expirationDate = new ExpirationDate();
                }

                return expirationDate;
            }
            set
            {
                expirationDate = value;
            }
        }

    }
}
