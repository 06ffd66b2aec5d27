/*
 * Carries the free-signup fields: four flat values plus user, billing address and physical address
 * objects. The attribute names SignupFreeMethod as the sender used by CamHelper. Null values,
 * whether flat or object, produce no element.
 */
using Galleto.License.CAM.Attributes;
using Galleto.License.CAM.Methods;
using Galleto.License.CAM.AbstractClasses;
using Galleto.License.CAM.Types.Common;

namespace Galleto.License.CAM.Types.Requests
{
    [WebApiMethodType(MethodType = typeof(SignupFreeMethod))]
    public class SignupFreeRequest : WebApiRequest
    {
		private string pricingTerms;
		/// <summary>
		/// Nullable so that an unset value is omitted. When set, ints are written through ToString
		/// and bools as "True" or "False".
		/// </summary>
		private int? endPoints;
		private bool? createNewUser;
		private bool? sameAsBillingAddress;
		private User user;
		private Address address;
		private PhysicalAddress physicalAddress;
        
        public SignupFreeRequest(string camHostname, string secretPhrase, string webApiLogin)
            : base(camHostname, secretPhrase, webApiLogin) { }

		[RequestDataNode]
        public string PricingTerms
        {
            get { return pricingTerms; }
            set { pricingTerms = value; }
        }

		[RequestDataNode]
        public int? EndPoints
        {
            get { return endPoints; }
            set { endPoints = value; }
        }

		[RequestDataNode]
        public bool? CreateNewUser
        {
            get { return createNewUser; }
            set { createNewUser = value; }
        }

		[RequestDataNode]
        public bool? SameAsBillingAddress
        {
            get { return sameAsBillingAddress; }
            set { sameAsBillingAddress = value; }
        }

		/// <summary>
		/// Written as a nested &lt;User&gt; element holding only User's marked properties. A null
		/// User sends no element, and an all-null User sends an empty one.
		/// </summary>
		[RequestObjectNode]
        public User User
        {
            get { return user; }
            set { user = value; }
        }

		/// <summary>
		/// Address and PhysicalAddress are nested the same way, but only their properties marked
		/// RequestDataNode or RequestObjectNode appear.
		/// </summary>
		[RequestObjectNode]
        public Address Address
        {
            get { return address; }
            set { address = value; }
        }

		[RequestObjectNode]
        public PhysicalAddress PhysicalAddress
        {
            get { return physicalAddress; }
            set { physicalAddress = value; }
        }

	}
}
