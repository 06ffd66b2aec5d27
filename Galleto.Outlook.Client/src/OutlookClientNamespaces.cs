// Namespace that the client file imports; it declares no types (the loggers live in namespace Galleto).
namespace Galleto.Logger { }
