// Stand-in for the phone's own state (data folder, network, position, accounts...): the MOBILE_*
// environment variables, read at each use so a run or a test can change them.
using System;
using System.IO;

namespace Stubs
{
    static class StandInSettings
    {
        public static string Get(string name, string fallback)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }

        /// <summary>
        /// MOBILE_DATA_DIR, or the "mobile-data" folder of the temp folder.
        /// </summary>
        public static string DataDirectory()
        {
            return Get("MOBILE_DATA_DIR", Path.Combine(Path.GetTempPath(), "mobile-data"));
        }
    }

    /// <summary>
    /// A sign-in account from MOBILE_FACEBOOK_ACCOUNT, MOBILE_GOOGLE_ACCOUNT or MOBILE_APPLE_ACCOUNT:
    /// "id;name;email;photoUrl", or "cancel", or "error". Unset counts as "cancel".
    /// </summary>
    class StandInAccount
    {
        public string Id;
        public string Name;
        public string Email;
        public string PhotoUrl;

        /// <summary>
        /// "ok", "cancel" or "error"; the fields are set only for "ok".
        /// </summary>
        public string Outcome;

        public static StandInAccount Read(string variable)
        {
            string value = StandInSettings.Get(variable, "cancel").Trim();
            if (value.Equals("cancel", StringComparison.OrdinalIgnoreCase))
                return new StandInAccount { Outcome = "cancel" };
            if (value.Equals("error", StringComparison.OrdinalIgnoreCase))
                return new StandInAccount { Outcome = "error" };

            string[] parts = value.Split(';');
            string Part(int index) => index < parts.Length ? parts[index].Trim() : string.Empty;
            return new StandInAccount { Outcome = "ok", Id = Part(0), Name = Part(1), Email = Part(2), PhotoUrl = Part(3) };
        }
    }
}
