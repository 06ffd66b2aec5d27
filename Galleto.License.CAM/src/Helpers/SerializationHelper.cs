/*
 * Builds signed XML request bodies and checks and reads signed XML responses. A request becomes a
 * root element named after its runtime type, holding a Data element filled by reflection from the
 * marked properties, then a Fingerprint element. The fingerprint is computed from the
 * whitespace-collapsed Data outer XML and the request's secret phrase. A response goes the other
 * way: its Data text is cut out of the raw string, normalized and fingerprinted, then compared
 * with the Fingerprint element. Only on a match is it deserialized into the given type, after
 * which its Description is adjusted.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using Galleto.License.CAM.Attributes;
using Galleto.License.CAM.Exceptions;
using Galleto.License.CAM.AbstractClasses;
using System.Text.RegularExpressions;

namespace Galleto.License.CAM.Helpers
{
    internal static class SerializationHelper
    {
        /// <summary>
        /// Data is created before Fingerprint so that FillRequestXmlDocument can find both by
        /// XPath; their order is also the order they appear in the output.
        /// </summary>
        public static string SerializeRequest(WebApiRequest request)
        {
            var document = new XmlDocument();
			var declarationNode = document.CreateXmlDeclaration("1.0", "UTF-8", null);
			document.AppendChild(declarationNode);
            var rootNode = document.CreateElement(request.GetType().Name);
            document.AppendChild(rootNode);
            var dataNode = document.CreateElement("Data");
			rootNode.AppendChild(dataNode);
            var fingerprintNode = document.CreateElement("Fingerprint");
            rootNode.AppendChild(fingerprintNode);
            return FillRequestXmlDocument(request, document);
        }

        /// <summary>
        /// Only XmlException is rewrapped, with the full response text in its message; a
        /// fingerprint mismatch or a serializer error passes through unchanged.
        /// </summary>
        public static WebApiResponse DeSerializeResponse(string responseXml, Type responseType, string secretPhrase)
        {
            try
            {
                var document = new XmlDocument();
                document.LoadXml(responseXml);
                // The fingerprint is checked against the server's own Data text, not text
                // re-serialized from the DOM, so it depends on the exact bytes received.
                var nodeXml = GetXmlNode(responseXml, "Data");
                var fingerprint = document.SelectSingleNode("//Fingerprint").InnerText;
                var calculatedFingerprint = FingerprintHelper.GenerateFingerprint(NormalizeXml(nodeXml), secretPhrase);
                if (!fingerprint.Equals(calculatedFingerprint))
                {
                    throw new Exception("Fingerprints does not match");
                }
                WebApiResponse response;
                var serializer = new XmlSerializer(responseType);
                TextReader reader = new StringReader(nodeXml);
                // The reader's root is the Data element, so responseType must map its root to
                // "Data", as SignupFreeResponse does with XmlRoot.
                response = (WebApiResponse)serializer.Deserialize(reader);
                reader.Close();
                SetResponseDescription(response, document);
                return response;
            }
            catch (XmlException exception)
            {
                throw new XmlException("Xml Content: " + responseXml, exception);
            }
        }

        private static string FillRequestXmlDocument(WebApiRequest request, XmlDocument document)
        {
            var dataNode = document.SelectSingleNode("//Data");
            var fingerprintNode = document.SelectSingleNode("//Fingerprint");
            FillXmlNode(request, dataNode);
            // Request signing collapses whitespace only, while response checking also strips it
            // between tags; element text containing runs of whitespace is signed in collapsed form
            // but sent as written.
            fingerprintNode.InnerText = FingerprintHelper.GenerateFingerprint(NormalizeSpace(dataNode.OuterXml), request.SecretPhrase);
            return document.OuterXml;
        }

        /// <summary>
        /// Recurses over public properties: RequestDataNode gives a text element and
        /// RequestObjectNode a nested element filled the same way. Unmarked properties, and marked
        /// ones whose value is null, produce no element.
        /// </summary>
        private static void FillXmlNode(object data, XmlNode node)
        {
            var properties = data.GetType().GetProperties();
            foreach (var property in properties)
            {
                var attributes = property.GetCustomAttributes(typeof(RequestDataNode), true);
                if (attributes != null && attributes.Length > 0)
                {
                    var childNode = node.OwnerDocument.CreateElement(property.Name);
                    if (property.GetValue(data, null) != null)
                    {
                        // Only DateTime? values reach this branch. The clock fields are written
                        // with a fixed "+00:00" suffix, and the value is not converted to UTC
                        // first.
                        if (property.PropertyType == typeof(DateTime?))
                        {
                            var date = (DateTime) property.GetValue(data, null);
							childNode.InnerText = date.ToString("yyyy-MM-ddTHH:mm:ss+00:00");
                        }
                        else
                        {
                            // Other types use ToString, so a bool? gives "True" or "False".
                            childNode.InnerText = property.GetValue(data, null).ToString();
                        }
                        node.AppendChild(childNode);
                    }
                }
                else
                {
                    attributes = property.GetCustomAttributes(typeof(RequestObjectNode), true);
                    if (attributes != null && attributes.Length > 0)
                    {
                        var childNode = node.OwnerDocument.CreateElement(property.Name);
                        // A non-null object whose marked properties are all null still adds an
                        // empty element.
                        if (property.GetValue(data, null) != null)
                        {
                            FillXmlNode(property.GetValue(data, null), childNode);
                            node.AppendChild(childNode);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works on the raw string, not the DOM. It returns the first self-closing form if one
        /// appears anywhere, otherwise the text from the first start tag through the first end tag.
        /// For example, for "&lt;R&gt;&lt;Data&gt;&lt;A&gt;1&lt;/A&gt;&lt;/Data&gt;&lt;/R&gt;" and
        /// "Data" it returns "&lt;Data&gt;&lt;A&gt;1&lt;/A&gt;&lt;/Data&gt;". It returns an empty
        /// string when the name does not occur.
        /// </summary>
        private static string GetXmlNode(string xml, string node)
        {
            const string emptyNodePostfix = "/>";
            const string nodePrefix = "<";
            const string nodePostfix = ">";
            const string closeNodePrefix = "</";
            var emptyNode = nodePrefix + node + emptyNodePostfix;
            var startNode = nodePrefix + node + nodePostfix;
            var endNode = closeNodePrefix + node + nodePostfix;
            if (!string.IsNullOrWhiteSpace(xml) && xml.Contains(node))
            {
                if (xml.Contains(emptyNode))
                {
                    return emptyNode;
                }
                var startTagIndex = xml.IndexOf(startNode);
                var endTagIndex = xml.IndexOf(endNode);
                var nodeXml = xml.Substring(startTagIndex, endTagIndex + endNode.Length - startTagIndex);
                return nodeXml;
            }
            return string.Empty;
        }

        // XPath normalize-space(): trims and collapses runs of whitespace to one space
        private static string NormalizeSpace(string value)
        {
            // Only space, tab, CR and LF count as whitespace here.
            return Regex.Replace(value, "[ \t\r\n]+", " ").Trim(' ');
        }

        private static string NormalizeXml(string xml)
        {
            xml = NormalizeSpace(xml);
            // After collapsing, whitespace between tags is a single space, so "<Data>\n
            // <A>1</A>\n</Data>" becomes "<Data> <A>1</A> </Data>" and then
            // "<Data><A>1</A></Data>".
            xml = xml.Replace("> <", "><");
            return xml;
        }

        /// <summary>
        /// Applies only when the deserialized Description is non-blank. If the first child of the
        /// Description element is an element, its name is prefixed, so an element X with the text
        /// "bad" gives "X bad".
        /// </summary>
        private static void SetResponseDescription(WebApiResponse response, XmlDocument document)
        {
            if (!string.IsNullOrWhiteSpace(response.Description))
            {
                var descriptionTag = document.SelectSingleNode("//Description");
                if (descriptionTag.FirstChild.GetType() == typeof(XmlElement))
                {
                    var xmlDescription = (XmlElement) descriptionTag.FirstChild;
                    response.Description = xmlDescription.Name + " " + response.Description;
                }
            }
        }
    }
}
