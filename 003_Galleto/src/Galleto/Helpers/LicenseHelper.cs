using System;
using Galleto.Interfaces;
using Galleto.Resources;
using Encryption.License;
using System.Xml.Serialization;
using Galleto.Properties;
using Encryption.Resources;

namespace Galleto.Helpers
{
    #region Model

    public class LicenseInfo
    {
        public string LicenseKey { get; set; }

        public string SubscriptionID { get; set; }

        public string ProductIdentifier { get; set; }

        public bool IsTrial
        {
            get
            {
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
                Double totalDays = (ExpirationDate - DateTime.Now).Value.TotalDays;
                double years = Math.Truncate(totalDays / 365);
                double months = Math.Truncate((totalDays % 365) / 30);
                double days = Math.Truncate((totalDays % 365) % 30);
                return string.Format(string.Format(LanguageHelper.GetText("LicenseExpiresMessage"), years, months, days));
            }
        }
    }

    public class LicenseCheckResult
    {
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
    }

    public class LicenseMethodResult
    {
        public Nullable<bool> Success { get; set; }

        public string Message { get; set; }
    }

    #endregion
}
