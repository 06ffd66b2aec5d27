/*
 * An exception that carries an optional language key and a Translate flag besides its message.
 * These default to null and false.
 */
using System;

namespace Galleto.Types.Exceptions
{
    public class GalletoException : Exception
    {
        public GalletoException(string message, string languageKey = null, bool translate = false) : base(message)
        {
            LanguageKey = languageKey;
            Translate = translate;
        }

        public string LanguageKey { get; set; }

        public bool Translate { get; set; }

    }
}
