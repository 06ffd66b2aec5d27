// The loggers live in namespace Galleto; callers also import these namespaces of the logger library.
namespace Galleto.Logger { }
namespace Galleto.Logger.Abstracts { }
namespace Galleto.Logger.Core { }
