/*
 * Base for every response, with the fields all replies share: a check-code timestamp, a numeric
 * code, and message and description texts, all set through public setters.
 */
using System;
using System.Xml.Serialization;

namespace Galleto.License.CAM.AbstractClasses
{
    public abstract class WebApiResponse : WebApiMessage
    {
        private DateTime checkcode;

        public DateTime Checkcode
        {
            get { return checkcode; }
            set { checkcode = value; }
        }
        private int code;

        public int Code
        {
            get { return code; }
            set { code = value; }
        }
        private string message;

        public string Message
        {
            get { return message; }
            set { message = value; }
        }
        private string description;

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// Each text gets a prefix and is dropped when blank, but the newline between them is
        /// always added. With only Message 'x' set, the result is 'CAM Message: x' followed by a
        /// trailing newline.
        /// </summary>
        public string MessageAndDescription
        {
            get
            {
                string msg = string.Empty;
                string msgDesc = string.Empty;

                if (!string.IsNullOrWhiteSpace(this.Message))
                {
                    msg = string.Format("CAM Message: {0}", this.Message);
                }

                if (!string.IsNullOrWhiteSpace(this.Description))
                {
                    msgDesc = string.Format("CAM Description: {0}", this.Description);
                }
                
                return string.Format("{0}{1}{2}", msg, System.Environment.NewLine, msgDesc);
            }
        }
        /// <summary>
        /// Protected, so only derived response types can be created.
        /// </summary>
        protected WebApiResponse()
            : base()
        {
        }
    }
}
