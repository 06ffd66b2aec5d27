using System.Xml.Serialization;
using Galleto.License.CAM.AbstractClasses;
using Galleto.License.CAM.Types.Common;

namespace Galleto.License.CAM.Types.Responses
{
    [XmlRootAttribute(ElementName = "Data")]
    public class CheckLicenseResponse : WebApiResponse
    {
        /// <summary>
        /// This propery must stay for XML serialization.
        /// Outside this assembly it should be not accesible.
        /// Negating is to avoid warnings
        /// </summary>
        [XmlElement("Valid")]
        public string _Valid { get; set; }

        /// <summary>
        /// To validate check code signature before return value!
        /// </summary>
        [XmlIgnore]
        public bool? Valid
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(this._Valid))
                {
                    return bool.Parse(this._Valid);
                }
                else
                {
                    return null;
                }
            }
        }


        /// <summary>
        /// This propery must stay for XML serialization.
        /// Outside this assembly it should be not accesible.
        /// Negating is to avoid warnings
        /// </summary>
        [XmlElement("UserInfoExists")]
        public string _UserInfoExists { get; set; }

        /// <summary>
        /// To validate check code signature before return value!
        /// </summary>
        [XmlIgnore]
        public bool? UserInfoExists
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(this._UserInfoExists))
                {
                    return bool.Parse(this._UserInfoExists);
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// To validate check code signature before return value!
        /// </summary>
        public string LicenseKey { get; set; }

        /// <summary>
        /// To validate check code signature before return value!
        /// </summary>
        public string SubscriptionID { get; set; }

        /// <summary>
        /// To validate check code signature before return value!
        /// </summary>
        public string ProductIdentifier { get; set; }
      
        private ExpirationDate expirationDate;

        /// <summary>
        /// To validate check code signature before return value!
        /// </summary>
        public ExpirationDate ExpirationDate
        {
            get
            {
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
