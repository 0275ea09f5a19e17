/*
 * Supplies fixed server URLs through static getters. BaseURL is the API root plus an api path and
 * a trailing slash, so relative endpoint paths can be appended to it directly.
 */
namespace Mobile.Models
{
    public class _Constants
    {

        public static bool IsLiveEnvironment;
        public static bool IsLocal;
        public static string BaseURL
        {
            get { return @"https://app.example/api/"; }
        }

        public static string API_URL
        {
            get { return @"https://app.example"; }
        }

        public static string MobileURL
        {
            get { return @"https://app.example/Mobile"; }
        }

    }
}
