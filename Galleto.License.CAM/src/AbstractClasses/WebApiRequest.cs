/*
 * Base for every request. It holds the host, secret phrase and login given to the constructor.
 * Each getter throws when its value is null, empty or whitespace, so a missing value fails when it
 * is first read rather than when the request is built. Only the login carries the data-node
 * marker.
 */
using System;
using Galleto.License.CAM.Attributes;
using Galleto.License.CAM.Extenders;
using Galleto.License.CAM.Helpers;
using Galleto.License.CAM.Methods;
using Galleto.License.CAM.Types.Requests;

// ReSharper disable SpecifyACultureInStringConstructor

namespace Galleto.License.CAM.AbstractClasses
{
    public abstract class WebApiRequest : WebApiMessage
    {
        /// <summary>
        /// Values are stored as given without checks; validation happens only in the getters.
        /// </summary>
        public WebApiRequest(string camHostname, string secretPhrase, string webApiLogin)
        {
            this.webApiLogin = webApiLogin;
            this.camHostname = camHostname;
            this.secretPhrase = secretPhrase;
        }

        private string webApiLogin;

        [RequestDataNode()]
        public string WebApiLogin
        {
            get 
            {
                if (string.IsNullOrWhiteSpace(webApiLogin))
                {
                    throw new Exception("WebApiLogin must be set");
                }

                return webApiLogin; 
            }
            set { webApiLogin = value; }
        }
        private string secretPhrase;

        public string SecretPhrase
        {
            get 
            {
                if (string.IsNullOrWhiteSpace(secretPhrase))
                {
                    throw new Exception("SecretPhrase must be set");
                }

                return secretPhrase; 
            }
            set { secretPhrase = value; }
        }

        private string camHostname;

        public string CamHostname
        {
            get 
            {
                if (string.IsNullOrWhiteSpace(camHostname))
                {
                    throw new Exception("CamHostname must be set");
                }

                // Normalizes the stored value on first read so method paths can be appended
                // directly: 'host' becomes 'host/', and a value that already ends in '/' is left
                // unchanged.
                if (!camHostname.EndsWith("/"))
                {
                    camHostname += "/";
                }

                return camHostname; 
            }
            set { camHostname = value; }
        }
    }
}
