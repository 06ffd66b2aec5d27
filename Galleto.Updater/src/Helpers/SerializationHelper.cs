/*
 * Turns an XML string into a ReleaseInfo object using XmlSerializer, which maps XML elements onto
 * the type's public settable properties by name.
 */
using System.IO;
using System.Xml.Serialization;
using Galleto.Updater.Types;

namespace Galleto.Updater.Helpers
{
    internal static class SerializationHelper
    {
        public static ReleaseInfo Deserialize(string xml)
        {
            var serializer = new XmlSerializer(typeof (ReleaseInfo));
            TextReader textReader = new StringReader(xml);
            var result = (ReleaseInfo) serializer.Deserialize(textReader);
            textReader.Close();
            return result;
        }
    }
}
