using Newtonsoft.Json;
using RestSharp;

namespace Project.Models.API
{
    public static class RestResponseExtensions
    {
        /// <summary>
        /// The response's JSON body read as T (default for an empty body).
        /// </summary>
        public static T As<T>(this IRestResponse response)
        {
            return JsonConvert.DeserializeObject<T>(response.Content);
        }
    }
}
