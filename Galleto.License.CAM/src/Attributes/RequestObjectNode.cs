/*
 * Marks a request property whose object value is written as nested child elements.
 */
using System;

namespace Galleto.License.CAM.Attributes
{
    public class RequestObjectNode : Attribute
    { }
}
