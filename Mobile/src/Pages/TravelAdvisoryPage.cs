using System.Collections.Generic;
using System.Threading.Tasks;
using Mobile.ViewModels;
using Project.Models.API;
using Project.Models.Models;
using RestSharp;
using Xamarin.Forms;

namespace Mobile.Pages
{
    /// <summary>
    /// The Travel Advisory page opened from the settings screen.
    /// </summary>
    public class TravelAdvisoryPage : ContentPage
    {
        public TravelAdvisoryPage()
        {
            Title = "Travel Advisory";
            var list = new ListView();
            list.SetBinding(ListView.ItemsSourceProperty, nameof(TravelAdvisoryViewModel.Advisories));
            list.SetBinding(ListView.IsRefreshingProperty, nameof(TravelAdvisoryViewModel.IsRefreshing));
            Content = list;
        }
    }

    /// <summary>
    /// The view model App.Navigator binds to <see cref="TravelAdvisoryPage"/>.
    /// </summary>
    public class TravelAdvisoryViewModel : BaseViewModel
    {
        private bool isRefreshing;
        private List<string> advisories;

        public List<string> Advisories { get => advisories; set => SetProperty(ref advisories, value); }

        /// <summary>
        /// True while the advisories are being fetched.
        /// </summary>
        public bool IsRefreshing { get => isRefreshing; set => SetProperty(ref isRefreshing, value); }

        /// <summary>
        /// Loads the travel advisories from the backend; none when the call fails.
        /// </summary>
        public async Task FetchTravelAdvisory()
        {
            var result = await ApplicationSettings.Client().ExecuteAsync(new RestRequest("api/TravelAdvisory/GetTravelAdvisories"));
            Advisories = (result.IsSuccessful ? result.As<ReturnValue<List<string>>>().Value : null) ?? new List<string>();
        }
    }
}
