/*
 * Empty common base class from which request and response messages derive.
 */
namespace Galleto.License.CAM.AbstractClasses
{
    public class WebApiMessage 
    {
        public WebApiMessage()
        {
        }
    }
}
