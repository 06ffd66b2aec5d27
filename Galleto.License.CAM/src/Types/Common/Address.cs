/*
 * Holds the six text fields of a postal address, each marked as a request data node. No field is
 * checked or required, so any of them may stay null.
 */
using Galleto.License.CAM.Attributes;

namespace Galleto.License.CAM.Types.Common
{
    /// <summary>
    /// Sent as the Address object node of the customer license request; it mirrors PhysicalAddress
    /// member for member, and neither type derives from the other.
    /// </summary>
    public class Address
    {
        private string country;

        [RequestDataNode()]
        public string Country
        {
            get { return country; }
            set { country = value; }
        }
        private string state;

        [RequestDataNode()]
        public string State
        {
            get { return state; }
            set { state = value; }
        }
        private string localityName;

        [RequestDataNode()]
        public string LocalityName
        {
            get { return localityName; }
            set { localityName = value; }
        }
        private string postalCode;

        [RequestDataNode()]
        public string PostalCode
        {
            get { return postalCode; }
            set { postalCode = value; }
        }
        private string organizationName;

        [RequestDataNode()]
        public string OrganizationName
        {
            get { return organizationName; }
            set { organizationName = value; }
        }
        private string streetAddress;

        [RequestDataNode()]
        public string StreetAddress
        {
            get { return streetAddress; }
            set { streetAddress = value; }
        }
    }
}
