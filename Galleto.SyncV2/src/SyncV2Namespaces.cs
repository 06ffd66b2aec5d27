// Namespaces that the handler files import; they declare no types (the loggers live in namespace Galleto).
namespace Galleto.Logger { }
namespace Galleto.Logger.Abstracts { }
