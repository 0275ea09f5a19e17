using System;
using RestSharp;

namespace Mobile
{
    /// <summary>
    /// Settings the app reads from its environment.
    /// </summary>
    public static class ApplicationSettings
    {
        /// <summary>
        /// The backend's base URL, without a trailing slash; every server URL the app builds starts with it.
        /// </summary>
        public static string APIEndpointUrl
        {
            get { return (Environment.GetEnvironmentVariable("MOBILE_API_URL") ?? "https://app.example").TrimEnd('/'); }
        }

        /// <summary>
        /// The number that the settings screen's Call dials.
        /// </summary>
        public static string ContactNumber => Environment.GetEnvironmentVariable("MOBILE_CONTACT_NUMBER") ?? string.Empty;

        /// <summary>
        /// The address that the settings screen's E-mail writes to.
        /// </summary>
        public static string ContactEmail => Environment.GetEnvironmentVariable("MOBILE_CONTACT_EMAIL") ?? string.Empty;

        /// <summary>
        /// A REST client on the backend's base URL, which every call to the server goes through.
        /// </summary>
        public static IRestClient Client() => new RestClient(APIEndpointUrl);
    }
}
