/*
 * Static helpers for WebDAV clients: stripping namespace declarations from XML text, joining a
 * base URI with a relative path, fully percent-decoding strings, testing for absolute URLs, and
 * checking that the server clock is close to the local one. CombineUris calls UnescapeDataString
 * when asked to decode its path.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Galleto.Dav.Client.Helpers
{
    public class DavHelper
    {
        /// <summary>
        /// Parses the XML, drops namespace declaration attributes, and then strips by regex any
        /// xmlns text still present in the serialized output. Element and attribute prefixes are
        /// left in place, so callers must match on prefixed names.
        /// </summary>
        public static String RemoveXMLNS(String xml)
        {
            var xDocument = XDocument.Parse(xml, LoadOptions.PreserveWhitespace);

            xDocument.Descendants()
                      .Attributes()
                      .Where(a => a.IsNamespaceDeclaration)
                      .Remove();

            // ToString omits the XML declaration and re-serializes the tree with preserved
            // whitespace.
            xml = xDocument.ToString();
            // The pattern matches xmlns or xmlns:prefix followed by a double-quoted value, so
            // single-quoted declarations are not removed.
            xml = Regex.Replace(xml, @"(xmlns:?[^=]*=[""][^""]*[""])", "", RegexOptions.IgnoreCase | RegexOptions.Multiline);

            return (xml);
        }

        public static Uri CombineUris(Uri url, String relativePath, Boolean oweriteOriginalRelativePath = false, 
                        Boolean unescapeRelativePath = false)
        {
            if (unescapeRelativePath)
                relativePath = DavHelper.UnescapeDataString(relativePath);

            if (oweriteOriginalRelativePath)
                return new Uri(url,new Uri(relativePath, UriKind.Relative));

            // OriginalString keeps the base exactly as it was written; exactly one trailing and
            // one leading slash are trimmed, so the join has a single separator.
            var baseUri = url.OriginalString;
            if (baseUri.EndsWith("/"))
                baseUri = baseUri.Remove(baseUri.Length - 1, 1);

            if (relativePath.StartsWith("/"))
                relativePath = relativePath.Remove(0, 1);

            return new Uri(baseUri + "/" + relativePath);
        }

        /// <summary>
        /// Decodes repeatedly until a pass changes nothing, so double-encoded input is fully
        /// decoded: "%2520" becomes "%20" and then a space.
        /// </summary>
        public static String UnescapeDataString(string url)
        {
            String decodedUri = Uri.UnescapeDataString(url);
            while (decodedUri != url)
            {
                url = decodedUri;
                decodedUri = Uri.UnescapeDataString(url);
            }

            return decodedUri;
        }

        /// <summary>
        /// Returns true only when the string parses as an absolute URI; relative paths such as
        /// "/dav/" return false.
        /// </summary>
        public static bool IsAbsoluteUrl(string url)
        {
            Uri result;
            return Uri.TryCreate(url, UriKind.Absolute, out result);
        }

        /// <summary>
        /// This function return false if difference between dates is more than two days
        /// </summary>
        public static Boolean VerifyResponseDate(HttpWebResponse httpResponse)
        {
            // Also returns false when the Date header is missing or cannot be parsed. Only
            // calendar days are compared: a server day three days behind the local day gives
            // span.Days of -3, so the result is false.
            DateTime serverDateTime;
            if (DateTime.TryParse(httpResponse.Headers["Date"],
                                    DateTimeFormatInfo.InvariantInfo,
                                    DateTimeStyles.None, out serverDateTime))
            {
                TimeSpan span = serverDateTime.Date - DateTime.Now.Date;

                return Math.Abs(span.Days) <= 2;
            }

            return false;
        }
    }
}
