/*
 * Reply carrying only the shared code, message and description fields.
 */
using System.Xml.Serialization;
using Galleto.License.CAM.AbstractClasses;

namespace Galleto.License.CAM.Types.Responses
{
    [XmlRootAttribute(ElementName = "Data")]
    public class UpdateUserDetailsResponse : WebApiResponse
    {
    }
}
