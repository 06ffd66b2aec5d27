/*
 * Holds user details that are sent nested inside requests. Every property is marked
 * RequestDataNode, so when a request property of this type carries RequestObjectNode, each
 * non-null value becomes a child element named after its property. Unset nullable values, and
 * strings left null, are omitted rather than sent empty.
 */
using System;
using Galleto.License.CAM.Attributes;

namespace Galleto.License.CAM.Types.Common
{
    public class User
    {
        private string login;
        private string password;
        private string email;
        private string forename;
        private string surname;
        private string phone;
        private string gender;
        private DateTime? birthday;
        private bool? isExistedUser;

        [RequestDataNode]
        public string Login
        {
            get { return login; }
            set { login = value; }
        }
        
        [RequestDataNode]
        public string Password
        {
            get { return password; }
            set { password = value; }
        }
        
        [RequestDataNode]
        public string Email
        {
            get { return email; }
            set { email = value; }
        }
        
        [RequestDataNode]
        public string Forename
        {
            get { return forename; }
            set { forename = value; }
        }
        
        [RequestDataNode]
        public string Surname
        {
            get { return surname; }
            set { surname = value; }
        }
        
        [RequestDataNode]
        public string Phone
        {
            get { return phone; }
            set { phone = value; }
        }
        
        [RequestDataNode]
        public string Gender
        {
            get { return gender; }
            set { gender = value; }
        }
        
        /// <summary>
        /// This is the one property here that takes FillXmlNode's DateTime? branch, giving
        /// yyyy-MM-ddTHH:mm:ss with a fixed +00:00 suffix and no time-zone conversion.
        /// </summary>
        [RequestDataNode]
        public DateTime? Birthday
        {
            get { return birthday; }
            set { birthday = value; }
        }
        
        /// <summary>
        /// Written through ToString, so the element text is "True" or "False"; a null value leaves
        /// the element out.
        /// </summary>
        [RequestDataNode]
        public bool? IsExistedUser
        {
            get { return isExistedUser; }
            set { isExistedUser = value; }
        }
    }
}
