// Namespaces that form files import; they declare no types (the loggers live in namespace Galleto).
namespace Galleto.Logger.Core { }
