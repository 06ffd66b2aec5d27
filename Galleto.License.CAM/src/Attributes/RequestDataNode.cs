using System;

namespace Galleto.License.CAM.Attributes
{
    /// <summary>
    /// Marks a property of a request to represent a Xml node of the request
    /// </summary>
    internal class RequestDataNode : Attribute
    {
    }
}
