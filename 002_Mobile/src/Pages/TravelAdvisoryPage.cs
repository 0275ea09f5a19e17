using System;
using System.Threading.Tasks;
using Mobile.ViewModels;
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
        }
    }

    /// <summary>
    /// The view model App.Navigator binds to <see cref="TravelAdvisoryPage"/>.
    /// </summary>
    public class TravelAdvisoryViewModel : BaseViewModel
    {
        private bool isRefreshing;

        /// <summary>
        /// True while the advisories are being fetched.
        /// </summary>
        public bool IsRefreshing
        {
            get => isRefreshing;
            set
            {
                isRefreshing = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Loads the travel advisories from the backend.
        /// </summary>
        public Task FetchTravelAdvisory()
        {
            throw new NotImplementedException("Settings screen and logout");
        }
    }
}
