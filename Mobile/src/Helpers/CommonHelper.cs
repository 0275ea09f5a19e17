using System.Linq;
using System.Text.RegularExpressions;

namespace Mobile.Helpers
{
    /// <summary>
    /// Checks of the registration fields.
    /// </summary>
    public static class CommonHelper
    {
        /// <summary>
        /// Countries whose mobile numbers can be checked.
        /// </summary>
        public enum CountryMobileRegex
        {
            EG
        }

        /// <summary>
        /// The e-mail when it is well formed, otherwise an empty string.
        /// </summary>
        public static string VerifyEmail(string email)
        {
            return !string.IsNullOrEmpty(email) && Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$") ? email : string.Empty;
        }

        /// <summary>
        /// True when there is at least one value to navigate with.
        /// </summary>
        public static bool AreValidNavParameters(string[] values)
        {
            return values != null && values.Any(v => !string.IsNullOrWhiteSpace(v));
        }

        /// <summary>
        /// The number when it is a mobile number of that country (with or without its leading 0 or
        /// country code), otherwise an empty string.
        /// </summary>
        public static string VerifyMobileNumber(string number, CountryMobileRegex country)
        {
            string pattern = @"^(\+?20|0)?1[0125]\d{8}$";
            return !string.IsNullOrEmpty(number) && Regex.IsMatch(number, pattern) ? number : string.Empty;
        }
    }
}
