// Namespaces that the client files import; they declare no types of their own here
// (the loggers live in namespace Galleto).
namespace Galleto.Logger { }
namespace Galleto.Types.Internal { }
