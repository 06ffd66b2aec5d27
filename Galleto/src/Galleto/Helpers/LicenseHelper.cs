/*
 * Talks to the licence server to check the saved licence, check a licence key, attach user details
 * to a key or start a trial, and keeps the result both in memory and in an XML file under the
 * application data folder. Each server method builds a typed request that carries the machine code
 * and this computer's name, runs it through Call on a thread-pool thread, casts the reply to the
 * matching response type and, on a valid reply, stores it through SaveLicense. CheckLicense reads
 * the stored file to learn which key to check, while CurrentLicenseInfo prefers the in-memory copy
 * that SaveLicense sets. The country and state lookups supply the address fields of those
 * requests.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Galleto.License.CAM.AbstractClasses;
using Galleto.License.CAM.PublicHelpers;
using Galleto.License.CAM.Types.Common;
using Galleto.License.CAM.Types.Requests;
using Galleto.License.CAM.Types.Responses;

namespace Galleto.Helpers
{
    #region Model

    /// <summary>
    /// Stored with XmlSerializer, so its public settable properties form the layout of the licence
    /// file; renaming one stops older files from filling it. The get-only IsTrial and RemainingTime
    /// are worked out on reading and are not written to the file.
    /// </summary>
    public class LicenseInfo
    {
        public string LicenseKey { get; set; }

        public string SubscriptionID { get; set; }

        public string ProductIdentifier { get; set; }

        public bool IsTrial
        {
            get
            {
                // The match is exact and case-sensitive, so any other pricing term, or a null
                // identifier, counts as a paid licence.
                if (this.ProductIdentifier == LicenseHelper.trialPricingTerm) { return true; }
                return false;
            }
        }
        public Nullable<DateTime> ExpirationDate { get; set; }

        public DateTime LastCamCheckDate { get; set; }

        public string RemainingTime
        {
            get
            {
                // Reads Value of the difference, so this is only usable when ExpirationDate is
                // set.
                Double totalDays = (ExpirationDate - DateTime.Now).Value.TotalDays;
                // Years are taken as 365 days and months as 30, with each part cut toward zero:
                // 400.5 days gives 1 year, then 35.5 remaining days give 1 month and 5 days. Once
                // the date has passed, the parts come out negative.
                double years = Math.Truncate(totalDays / 365);
                double months = Math.Truncate((totalDays % 365) / 30);
                double days = Math.Truncate((totalDays % 365) % 30);
                return string.Format(string.Format(LanguageHelper.GetText("LicenseExpiresMessage"), years, months, days));
            }
        }
    }

    public class LicenseCheckResult
    {
        /// <summary>
        /// Nullable, so a reply can leave validity unknown as well as true or false; callers test
        /// it with == true.
        /// </summary>
        public Nullable<bool> Valid { get; set; }

        public Nullable<bool> UserInfoExists { get; set; }

        public bool IsTrial
        {
            get
            {
                if (this.ProductIdentifier == LicenseHelper.trialPricingTerm) { return true; }
                return false;
            }
        }
        public string ProductIdentifier { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// The code the licence server returned, passed through unchanged.
        /// </summary>
        public int Code { get; set; }
    }

    public class LicenseMethodResult
    {
        public Nullable<bool> Success { get; set; }

        public string Message { get; set; }
    }

    #endregion

    /// <summary>
    /// Checks and registers the licence through the licence server (CAM) and keeps the local licence file
    /// </summary>
    public static class LicenseHelper
    {
        internal const string trialPricingTerm = "galleto-trial-30";

        // GALLETO_CAM_HOST, GALLETO_CAM_LOGIN and GALLETO_CAM_SECRET point a run at another licence server
        public static readonly string CamHostname = Environment.GetEnvironmentVariable("GALLETO_CAM_HOST") ?? @"https://cam.davsync.example/";

        /// <summary>
        /// Like the host, this falls back to a built-in value when the variable is unset.
        /// </summary>
        private static readonly string WebApiLogin = Environment.GetEnvironmentVariable("GALLETO_CAM_LOGIN") ?? @"CAM_LOGIN_PLACEHOLDER";

        private static readonly string SecretPhrase = Environment.GetEnvironmentVariable("GALLETO_CAM_SECRET") ?? @"CAM_SECRET_PHRASE_PLACEHOLDER";

        public static readonly string CamBuyPage = GlobalVariable.ProductWebSite + "/buy/";

        /// <summary>
        /// The one file that SaveLicense writes, GetLocalLicenseFile reads and
        /// DeleteLocalLicenseFile removes.
        /// </summary>
        private static readonly string LicenseFile = Path.Combine(GlobalVariable.ApplicationDataPath, "license.xml");

        /// <summary>
        /// Set only by SaveLicense after a valid server reply and cleared by
        /// DeleteLocalLicenseFile.
        /// </summary>
        private static LicenseInfo currentLicenseInfo;

        /// <summary>
        /// Gets the licence of the last valid check, else the local licence file's
        /// </summary>
        public static LicenseInfo CurrentLicenseInfo
        {
            // Every read without an in-memory licence opens the file again, and it never returns
            // null: when nothing is stored, an empty LicenseInfo is returned.
            get { return currentLicenseInfo ?? GetLocalLicenseFile() ?? new LicenseInfo(); }
        }

        public static async Task<LicenseCheckResult> CheckLicense()
        {
            // Without a local file, the subscription and key go out as null and the server decides
            // the outcome from the machine code alone.
            var local = GetLocalLicenseFile();
            var response = (CheckLicenseResponse)await Call(new CheckLicenseRequest(CamHostname, SecretPhrase, WebApiLogin)
            {
                SubscriptionID = local?.SubscriptionID,
                LicenseKey = local?.LicenseKey,
                MachineCode = MachineKeyHelper.CryptedMachineKey,
                ComputerTitle = Environment.MachineName,
                CheckMachineCodes = true
            });

            if (response.Valid == true)
            {
                // A reply that omits the key keeps the stored one, so a later check still has a
                // key to send.
                SaveLicense(response.LicenseKey ?? local?.LicenseKey, response.SubscriptionID, response.ProductIdentifier, response.ExpirationDate?.DateTo);
            }

            return new LicenseCheckResult
            {
                Valid = response.Valid,
                UserInfoExists = response.UserInfoExists,
                ProductIdentifier = response.ProductIdentifier ?? local?.ProductIdentifier,
                Message = response.Message,
                Code = response.Code
            };
        }

        public static async Task<LicenseCheckResult> CheckLicenseKey(string licenseKey, bool checkMachineCodes)
        {
            var response = (CheckLicenseKeyResponse)await Call(new CheckLicenseKeyRequest(CamHostname, SecretPhrase, WebApiLogin)
            {
                LicenseKey = licenseKey,
                MachineCode = MachineKeyHelper.CryptedMachineKey,
                ComputerTitle = Environment.MachineName,
                CheckMachineCodes = checkMachineCodes,
                LicenseKeyInfo = new LicenseKeyInfo()
            });

            if (response.Valid == true)
            {
                // Saves the key the caller passed, not one from the reply, together with the
                // subscription and expiry the server sent back.
                SaveLicense(licenseKey, response.SubscriptionId, response.ProductIdentifier, response.ExpirationDate?.DateTo);
            }

            return new LicenseCheckResult
            {
                Valid = response.Valid,
                UserInfoExists = response.UserInfoExists,
                ProductIdentifier = response.ProductIdentifier,
                Message = response.Message,
                Code = response.Code
            };
        }

        /// <summary>
        /// Sends the user details of a licence key that has none
        /// </summary>
        public static async Task<LicenseMethodResult> GetLicenseForCustomer(string licenseKey, string email, string firstName, string lastName, string password, string phone,
            string address, string postalCode, string country, string state, string city, string company)
        {
            var response = (GetLicenseForCustomerResponse)await Call(new GetLicenseForCustomerRequest(CamHostname, SecretPhrase, WebApiLogin)
            {
                LicenseKey = licenseKey,
                MachineCode = MachineKeyHelper.CryptedMachineKey,
                CheckMachineCodes = true,
                LicenseKeyInfo = new LicenseKeyInfo(),
                User = NewUser(email, firstName, lastName, password, phone),
                Address = NewAddress(address, postalCode, country, state, city, company)
            });

            if (response.Valid == true)
            {
                // The follow-up check is what saves the licence locally; its own result is
                // dropped, so the Success returned below reflects only this first call.
                await CheckLicenseKey(licenseKey, true);
            }

            return new LicenseMethodResult { Success = response.Valid, Message = response.Message };
        }

        /// <summary>
        /// Signs the user up for a 30-day trial licence
        /// </summary>
        public static async Task<LicenseMethodResult> CreateTrial(string email, string firstName, string lastName, string password, string phone,
            string address, string postalCode, string country, string state, string city, string company)
        {
            // The request asks for the trial pricing term, one endpoint and a new user whose
            // billing address is the same as the given address.
            var response = (SignupFreeResponse)await Call(new SignupFreeRequest(CamHostname, SecretPhrase, WebApiLogin)
            {
                PricingTerms = trialPricingTerm,
                EndPoints = 1,
                CreateNewUser = true,
                SameAsBillingAddress = true,
                User = NewUser(email, firstName, lastName, password, phone),
                Address = NewAddress(address, postalCode, country, state, city, company)
            });

            // Without a key in the reply nothing is saved, though Success can still be true.
            if (response.Valid == true && !string.IsNullOrEmpty(response.LicenseKey))
            {
                await CheckLicenseKey(response.LicenseKey, true);
            }

            return new LicenseMethodResult { Success = response.Valid, Message = response.Message };
        }

        public static LicenseInfo GetLocalLicenseFile()
        {
            if (!File.Exists(LicenseFile))
            {
                return null;
            }

            using (var stream = File.OpenRead(LicenseFile))
            {
                // Any file error or malformed XML reaches the caller as an exception.
                return (LicenseInfo)new XmlSerializer(typeof(LicenseInfo)).Deserialize(stream);
            }
        }

        public static void DeleteLocalLicenseFile()
        {
            // File.Delete does nothing when the file is missing, so after this call
            // CurrentLicenseInfo returns an empty licence.
            File.Delete(LicenseFile);
            currentLicenseInfo = null;
        }

        /// <summary>
        /// Countries by their two-letter code
        /// </summary>
        public static Dictionary<string, string> GetCamCountries()
        {
            // Some culture names have no region and make RegionInfo throw, so those become null
            // and are filtered out. Codes that start with a digit are also dropped, and because
            // many cultures share one region, grouping keeps the first: en-US and es-US both give
            // a single US entry.
            return CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                .Select(c => { try { return new RegionInfo(c.Name); } catch (ArgumentException) { return null; } })
                .Where(r => r != null && r.TwoLetterISORegionName.Length == 2 && !char.IsDigit(r.TwoLetterISORegionName[0]))
                .GroupBy(r => r.TwoLetterISORegionName).Select(g => g.First())
                .OrderBy(r => r.EnglishName)
                .ToDictionary(r => r.TwoLetterISORegionName, r => r.EnglishName);
        }

        /// <summary>
        /// States of a country; null where the licence server asks for none
        /// </summary>
        public static Dictionary<string, string> GetCamStates(string country)
        {
            // The comparison is case-sensitive, so only "US" gets a list.
            if (country != "US")
            {
                return null;
            }

            // Each entry is a two-letter code, a space and the name, so "DC District of Columbia"
            // becomes key "DC" with value "District of Columbia".
            return "AL Alabama|AK Alaska|AZ Arizona|AR Arkansas|CA California|CO Colorado|CT Connecticut|DE Delaware|DC District of Columbia|FL Florida|GA Georgia|HI Hawaii|ID Idaho|IL Illinois|IN Indiana|IA Iowa|KS Kansas|KY Kentucky|LA Louisiana|ME Maine|MD Maryland|MA Massachusetts|MI Michigan|MN Minnesota|MS Mississippi|MO Missouri|MT Montana|NE Nebraska|NV Nevada|NH New Hampshire|NJ New Jersey|NM New Mexico|NY New York|NC North Carolina|ND North Dakota|OH Ohio|OK Oklahoma|OR Oregon|PA Pennsylvania|RI Rhode Island|SC South Carolina|SD South Dakota|TN Tennessee|TX Texas|UT Utah|VT Vermont|VA Virginia|WA Washington|WV West Virginia|WI Wisconsin|WY Wyoming"
                .Split('|').ToDictionary(s => s.Substring(0, 2), s => s.Substring(3));
        }

        private static User NewUser(string email, string firstName, string lastName, string password, string phone)
        {
            // The email also serves as the login name on the licence server.
            return new User { Login = email, Email = email, Forename = firstName, Surname = lastName, Password = password, Phone = phone };
        }

        private static Address NewAddress(string address, string postalCode, string country, string state, string city, string company)
        {
            // City and company go into the server's locality and organisation fields.
            return new Address { StreetAddress = address, PostalCode = postalCode, Country = country, State = state, LocalityName = city, OrganizationName = company };
        }

        private static void SaveLicense(string licenseKey, string subscriptionID, string productIdentifier, DateTime? expirationDate)
        {
            // The in-memory copy is set before the file is written, so it stays current for this
            // run even if writing the file fails.
            currentLicenseInfo = new LicenseInfo
            {
                LicenseKey = licenseKey,
                SubscriptionID = subscriptionID,
                ProductIdentifier = productIdentifier,
                ExpirationDate = expirationDate,
                LastCamCheckDate = DateTime.Now
            };

            // CreateDirectory does nothing when the folder exists; File.Create then replaces any
            // earlier licence file.
            Directory.CreateDirectory(Path.GetDirectoryName(LicenseFile));
            using (var stream = File.Create(LicenseFile))
            {
                new XmlSerializer(typeof(LicenseInfo)).Serialize(stream, currentLicenseInfo);
            }
        }

        /// <summary>
        /// Calls a CAM method through the proxy of the settings; errors of the call itself are rethrown unwrapped
        /// </summary>
        private static Task<WebApiResponse> Call(WebApiRequest request)
        {
            // The proxy settings are read on the calling thread, before the work moves to the
            // thread pool.
            var proxy = SettingsHelper.CustomProxy;
            return Task.Run(() =>
            {
                try
                {
                    // This call blocks, which is why it runs inside Task.Run; callers cast the
                    // returned response to the type that matches their request.
                    return CamHelper.CallWebApiMethod(request, proxy.ProxyAddress, proxy.ProxyPort, proxy.ProxyUsername, proxy.ProxyPassword);
                }
                catch (System.Reflection.TargetInvocationException ex) when (ex.InnerException != null)
                {
                    // Reflection wraps the call's own error in TargetInvocationException, so the
                    // inner exception is thrown instead and callers see the real error type.
                    throw ex.InnerException;
                }
            });
        }
    }
}
