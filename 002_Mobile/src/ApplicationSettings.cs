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
        /// A REST client on the backend's base URL, which every call to the server goes through.
        /// </summary>
        public static IRestClient Client() => new RestClient(APIEndpointUrl);
    }
}
