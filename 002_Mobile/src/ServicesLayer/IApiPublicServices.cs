using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ServicesLayer
{
    /// <summary>
    /// Public look-ups (countries, cities); the callback gets the first suggestion.
    /// </summary>
    public interface IApiPublicServices
    {
        static IApiPublicServices Instance { get; } = new ApiPublicServices();

        Task AutoCompleteCountryAPI(string input, Action<string> callback, Page rootPage);
        Task AutoCompleteCitiesAPI(string input, Action<string> callback, Page rootPage);
    }

    internal class ApiPublicServices : IApiPublicServices
    {
        public Task AutoCompleteCountryAPI(string input, Action<string> callback, Page rootPage)
        {
            throw new NotImplementedException("Account details, profile picture, and the account and upload pages");
        }

        public Task AutoCompleteCitiesAPI(string input, Action<string> callback, Page rootPage)
        {
            throw new NotImplementedException("Account details, profile picture, and the account and upload pages");
        }
    }
}
