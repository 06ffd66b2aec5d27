using System;
using System.Linq;
using Galleto.License.CAM.AbstractClasses;
using Galleto.License.CAM.Methods;

namespace Galleto.License.CAM.Attributes
{
    public class WebApiMethodType : Attribute
    {
        /// <summary>
        /// Represents a type deriving from WebApiMethod
        /// </summary>
        public Type MethodType { get; set; }
    }
}
