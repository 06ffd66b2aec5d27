using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Galleto.License.CAM.AbstractClasses;
using Galleto.License.CAM.Types.Common;

namespace Galleto.License.CAM.Types.Responses
{
    [XmlRootAttribute(ElementName = "Data")]
    public class CheckLicenseKeyResponse : WebApiResponse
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
        /// This propery must stay for XML serialization.
        /// Outside this assembly it should be not accesible.
        /// Negating is to avoid warnings
        /// </summary>
        [XmlElement("FirstInstallationDate")]
        public string _FirstInstallationDate { get; set; }

        /// <summary>
        /// To validate check code signature before return value!
        /// </summary>
        [XmlIgnore]
        public DateTime? FirstInstallationDate
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(this._FirstInstallationDate))
                {
                    return DateTime.Parse(this._FirstInstallationDate);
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
        public string SubscriptionId { get; set; }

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
            set { expirationDate = value; }
        }

        private List<Addon> addons;

        /// <summary>
        /// To validate check code signature before return value!
        /// </summary>
        public List<Addon> Addons
        {
            get 
            { 
                if(addons == null)
                {
                    addons = new List<Addon>();
                }

                return addons; 
            }
            set { addons = value; }
        }
    }
}
