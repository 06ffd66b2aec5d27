/*
 * Dispatches any request by reflection. It reads the WebApiMethodType attribute on the request's
 * runtime type, creates that method type through its parameterless constructor, and invokes its
 * public CallWebApiMethod with the request and proxy settings.
 */
using System;
using System.Linq;
using System.Reflection;
using Galleto.License.CAM.Attributes;
using Galleto.License.CAM.AbstractClasses;

namespace Galleto.License.CAM.PublicHelpers
{
    public static class CamHelper
    {
        public static WebApiResponse CallWebApiMethod(WebApiRequest request, string proxyAddress, int? proxyPort, string proxyUsername, string proxyPassword)
        {
            var requestMethodAttribute = request.GetType().GetCustomAttributes(typeof(WebApiMethodType), true)
                .FirstOrDefault() as WebApiMethodType;
            if (requestMethodAttribute == null)
            {
                throw new Exception("Request class does not have WebApiMethodType attribute");
            }
            var callMethod = requestMethodAttribute.MethodType.GetMethod("CallWebApiMethod");
            // A null proxyPort is boxed as null in the argument array, and exceptions thrown
            // inside the invoked method arrive wrapped in TargetInvocationException.
            var response = callMethod.Invoke(Activator.CreateInstance(requestMethodAttribute.MethodType),
                                      new object[] {request, proxyAddress, proxyPort, proxyUsername, proxyPassword});
            return (WebApiResponse)response;
        }
    }
}
