/*
 * Carries one web API call from request to response. The request is serialized to XML and posted
 * to the request's host plus the subclass's method path. The reply text is then deserialized into
 * the response type, using the secret phrase taken from the request.
 */
using Galleto.License.CAM.Helpers;
using System.Xml.Serialization;
using Galleto.License.CAM.Attributes;

namespace Galleto.License.CAM.AbstractClasses
{
    internal abstract class WebApiMethod<Req, Resp> 
        where Req : WebApiRequest
        where Resp : WebApiResponse
    {
        /// <summary>
        /// Path relative to the host with no leading slash, because CamHostname always ends with
        /// '/'; host 'h' and 'signup_service/installation_end' give
        /// 'h/signup_service/installation_end'.
        /// </summary>
        public abstract string MethodName
        {
            get;
        }

        /// <param name="proxyAddress">Default address. Set to null for no proxy</param>
        public Resp CallWebApiMethod(Req request, string proxyAddress, int? proxyPort, string proxyUsername, string proxyPassword)
        {
            // Read before anything is sent, so a blank secret phrase throws here and no network
            // call is made.
            string secretPhrase = request.SecretPhrase;

            string xmlRequest = SerializationHelper.SerializeRequest(request);

            string xmlResponse = HttpHelper.CallWebApiMethod(xmlRequest, request.CamHostname + this.MethodName, proxyAddress, proxyPort, proxyUsername, proxyPassword);

            object response = SerializationHelper.DeSerializeResponse(xmlResponse, typeof(Resp), secretPhrase);

            return (Resp)response;
        }
    }
}
