using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Mobile;
using Project.Models.API;
using RestSharp;
using Xamarin.Forms;

namespace ServicesLayer
{
    /// <summary>
    /// Public look-ups (countries, cities); the callback gets the first suggestion, or "Nothing Inputted"
    /// when there is none.
    /// </summary>
    public interface IApiPublicServices
    {
        static IApiPublicServices Instance { get; } = new ApiPublicServices();

        Task AutoCompleteCountryAPI(string input, Action<string> callback, Page rootPage);
        Task AutoCompleteCitiesAPI(string input, Action<string> callback, Page rootPage);
        Task<List<string>> NamesAsync(string list, string input);
    }

    internal class ApiPublicServices : IApiPublicServices
    {
        public Task AutoCompleteCountryAPI(string input, Action<string> callback, Page rootPage) => LookUp("Countries", input, callback);

        public Task AutoCompleteCitiesAPI(string input, Action<string> callback, Page rootPage) => LookUp("Cities", input, callback);

        async Task LookUp(string list, string input, Action<string> callback) =>
            callback((await NamesAsync(list, input))?.FirstOrDefault() ?? "Nothing Inputted");

        /// <summary>
        /// The names in the public list ("Countries", "Cities") that start with the input; null when the look-up fails.
        /// </summary>
        public async Task<List<string>> NamesAsync(string list, string input)
        {
            var result = await ApplicationSettings.Client().ExecuteAsync(new RestRequest($"api/Public/{list}").AddQueryParameter("input", input ?? string.Empty));
            return result.IsSuccessful ? result.As<List<string>>() : null;
        }
    }
}
