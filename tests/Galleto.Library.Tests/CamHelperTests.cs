/*
 * Checks the CAM web API call against a LocalHttpServer in both directions. The request goes out
 * as XML whose Data element is signed with a fingerprint built from the shared secret. The reply
 * is accepted only when its own fingerprint matches its Data. Fingerprint recomputes that
 * signature on its own, so both sides can be compared; Reply wraps the fixed ReplyData with a
 * chosen fingerprint, and Request builds a request aimed at the server's URL.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using Galleto.License.CAM.PublicHelpers;
using Galleto.License.CAM.Types.Requests;
using Galleto.License.CAM.Types.Responses;
using Xunit;

namespace Galleto.Library.Tests
{
    // Galleto.License.CAM: a CAM call posts its data signed with the secret phrase and accepts only a reply signed the same way
    public class CamHelperTests
    {
        private const string Secret = "test-secret";
        private const string ReplyData = "<Data><Code>3</Code><Message>InvalidLicenseKey</Message><Valid>false</Valid><UserInfoExists>false</UserInfoExists></Data>";

        /// <summary>
        /// Lowercase hex SHA-1 of the UTF-8 bytes: the 20 hash bytes become 40 hex characters.
        /// </summary>
        private static string Sha1(string text)
        {
            using (var sha1 = SHA1.Create())
                return string.Concat(sha1.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
        }

        /// <summary>
        /// The signature the tests expect is the SHA-1 of the secret, a hyphen and the lowercase
        /// hex SHA-1 of the data, uppercased. For data "x" it hashes "test-secret-" followed by 40
        /// hex characters.
        /// </summary>
        private static string Fingerprint(string data)
        {
            return Sha1(Secret + "-" + Sha1(data)).ToUpper();
        }

        /// <summary>
        /// The fingerprint goes after the Data element, the same layout the posted request is
        /// checked for.
        /// </summary>
        private static string Reply(string fingerprint)
        {
            return "<CheckLicenseResponse>" + ReplyData + "<Fingerprint>" + fingerprint + "</Fingerprint></CheckLicenseResponse>";
        }

        private static CheckLicenseRequest Request(string url)
        {
            return new CheckLicenseRequest(url, Secret, "login") { LicenseKey = "KEY-1", MachineCode = MachineKeyHelper.CryptedMachineKey, CheckMachineCodes = true };
        }

        [Fact]
        public void RequestCarriesItsDataAndFingerprint()
        {
            string path = null, posted = null;
            CheckLicenseResponse response;
            using (var server = new LocalHttpServer((p, body) => { path = p; posted = body; return Reply(Fingerprint(ReplyData)); }))
            {
                // The server is disposed before the asserts; that works because the lambda has
                // already captured the path and body.
                response = (CheckLicenseResponse)CamHelper.CallWebApiMethod(Request(server.Url), null, null, null, null);
            }

            Assert.Equal("/signup_service/check_license", path);
            var root = XDocument.Parse(posted).Root;
            Assert.Equal("CheckLicenseRequest", root.Name.LocalName);
            var data = root.Element("Data");
            // Element order is checked as well as names, because the fingerprint covers the exact
            // Data text as serialized.
            Assert.Equal(new[] { "LicenseKey", "MachineCode", "CheckMachineCodes", "WebApiLogin" }, data.Elements().Select(e => e.Name.LocalName));
            Assert.Equal("KEY-1", data.Element("LicenseKey").Value);
            // The machine code is expected as 32 uppercase hex characters.
            Assert.Matches("^[0-9A-F]{32}$", data.Element("MachineCode").Value);
            Assert.Equal("True", data.Element("CheckMachineCodes").Value);
            // Cuts the raw Data element out of the posted text, from "<Data>" through "</Data>" (7
            // characters). The fingerprint is then recomputed over the text as sent, not over a
            // re-serialized element.
            var dataXml = posted.Substring(posted.IndexOf("<Data>"), posted.IndexOf("</Data>") + 7 - posted.IndexOf("<Data>"));
            Assert.Equal(Fingerprint(dataXml), root.Element("Fingerprint").Value);

            Assert.Equal(false, response.Valid);
            Assert.Equal(3, response.Code);
            Assert.Equal("InvalidLicenseKey", response.Message);
        }

        [Fact]
        public void ReplyWithAWrongFingerprintIsRejected()
        {
            // The reply's fingerprint covers data with "false" turned to "true", so it does not
            // match the Data actually sent.
            using (var server = new LocalHttpServer((p, body) => Reply(Fingerprint(ReplyData.Replace("false", "true")))))
            {
                // The mismatch is expected to come out wrapped in TargetInvocationException, with
                // the helper's message on the inner exception.
                var error = Assert.Throws<TargetInvocationException>(() => CamHelper.CallWebApiMethod(Request(server.Url), null, null, null, null));
                Assert.Equal("Fingerprints does not match", error.InnerException.Message);
            }
        }
    }
}
