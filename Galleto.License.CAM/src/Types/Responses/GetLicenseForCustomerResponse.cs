using System.Xml.Serialization;
using Galleto.License.CAM.AbstractClasses;

namespace Galleto.License.CAM.Types.Responses
{
    [XmlRootAttribute(ElementName = "Data")]
    public class GetLicenseForCustomerResponse : WebApiResponse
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
    }
}
