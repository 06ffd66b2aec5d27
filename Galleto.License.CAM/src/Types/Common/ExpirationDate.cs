using System;
using System.Xml.Serialization;

namespace Galleto.License.CAM.Types.Common
{
    public class ExpirationDate
    {
        /// <summary>
        /// This propery must stay for XML serialization.
        /// Outside this assembly it should be not accesible.
        /// Negating is to avoid warnings
        /// </summary>
        [XmlElement("DateFrom")]
        public string _DateFrom { get; set; }

        /// <summary>
        /// To validate check code signature before return value!
        /// </summary>
        [XmlIgnore]
        public DateTime? DateFrom
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(this._DateFrom))
                {
                    return DateTime.Parse(this._DateFrom);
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
        [XmlElement("DateTo")]
        public string _DateTo { get; set; }

        /// <summary>
        /// To validate check code signature before return value!
        /// </summary>
        [XmlIgnore]
        public DateTime? DateTo 
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(this._DateTo))
                {
                    return DateTime.Parse(this._DateTo);
                }
                else
                {
                    return null;
                }
            }
        }
    }
}
