/*
 * Supplies the server URLs, derived from the base-URL setting, through static getters. BaseURL
 * is the API root plus an api path and a trailing slash, so relative endpoint paths can be
 * appended to it directly.
 */
namespace Mobile.Models
{
    public class _Constants
    {

        public static bool IsLiveEnvironment;
        public static bool IsLocal;
        public static string BaseURL
        {
            get { return ApplicationSettings.APIEndpointUrl + "/api/"; }
        }

        public static string API_URL
        {
            get { return ApplicationSettings.APIEndpointUrl; }
        }

        public static string MobileURL
        {
            get { return ApplicationSettings.APIEndpointUrl + "/Mobile"; }
        }

    }
}
