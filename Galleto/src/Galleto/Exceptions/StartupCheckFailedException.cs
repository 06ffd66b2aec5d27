/*
 * Exception that carries only a message and adds no state of its own.
 */
using System;

namespace Galleto.Exceptions
{
    public class StartupCheckFailedException : Exception
    {
        public StartupCheckFailedException(string message)
            : base(message)
        {
        }
    }
}
