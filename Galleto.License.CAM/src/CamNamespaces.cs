// Namespaces that the request and helper files import; they declare no types of their own.
namespace Galleto.License.CAM.Extenders { }
namespace Galleto.License.CAM.Exceptions { }
