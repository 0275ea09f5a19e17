using System;
using System.Linq;
using System.Threading.Tasks;
using Mobile.Views.ViewPages.AccountPages;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Mobile.Controls
{
    /// <summary>
    /// Messages, the loading popup, the profile picture and the look-up popups of the account
    /// screen.
    /// </summary>
    public class DisplayPopup
    {
        public static DisplayPopup Instance { get; } = new DisplayPopup();

        PopupPage loadingPopup;

        public Task AutoCompleteCountry(Action<string> onSelected, Action<string> onChanged, Page rootPage) =>
            AutoComplete(ServicesLayer.IApiPublicServices.Instance.AutoCompleteCountryAPI, onSelected, onChanged, rootPage);

        public Task AutoCompleteCitiesRD(Action<string> onSelected, Action<string> onChanged, Page rootPage) =>
            AutoComplete(ServicesLayer.IApiPublicServices.Instance.AutoCompleteCitiesAPI, onSelected, onChanged, rootPage);

        /// <summary>
        /// A popup with a search entry and the suggestion for what is typed (onChanged gets the text);
        /// picking the suggestion closes the popup and gives it to onSelected.
        /// </summary>
        Task AutoComplete(Func<string, Action<string>, Page, Task> lookUp, Action<string> onSelected, Action<string> onChanged, Page rootPage)
        {
            var search = new Entry();
            var suggestions = new ListView();
            var popup = new PopupPage { Content = new StackLayout { Children = { search, suggestions } } };
            search.TextChanged += async (s, e) =>
            {
                onChanged(e.NewTextValue);
                await lookUp(e.NewTextValue, name => Device.BeginInvokeOnMainThread(() => suggestions.ItemsSource = name == "Nothing Inputted" ? null : new[] { name }), rootPage);
            };
            suggestions.ItemSelected += async (s, e) =>
            {
                await PopupNavigation.Instance.RemovePageAsync(popup);
                onSelected((string)e.SelectedItem);
            };
            return PopupNavigation.Instance.PushAsync(popup);
        }

        public Task DisplayMessage(string title, string message)
        {
            return Application.Current.MainPage.DisplayAlert(title, message, "OK");
        }

        public Task DisplayProfilePic(ImageSource source)
        {
            return PopupNavigation.Instance.PushAsync(new ProfilePicPopup(source));
        }

        /// <summary>
        /// Shows a busy indicator as a popup until RemoveLoadingPopup.
        /// </summary>
        public Task DisplayLoading()
        {
            loadingPopup = new PopupPage { Content = new ActivityIndicator { IsRunning = true } };
            return PopupNavigation.Instance.PushAsync(loadingPopup);
        }

        /// <summary>
        /// Closes the loading popup when it is the popup on top; otherwise does nothing.
        /// </summary>
        public async Task RemoveLoadingPopup()
        {
            if (loadingPopup != null && PopupNavigation.Instance.PopupStack.LastOrDefault() == loadingPopup)
            {
                loadingPopup = null;
                await PopupNavigation.Instance.PopAsync();
            }
        }
    }
}
