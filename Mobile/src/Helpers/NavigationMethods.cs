using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Mobile.Helpers
{
    public static class NavigationMethods
    {
        /// <summary>
        /// Opens the popup page with the parameters and runs onDisappearingEvent when it closes.
        /// </summary>
        public static Task PopPopupAsync(PopupPage page, Action onDisappearingEvent, Dictionary<string, object> parameters)
        {
            page.BindingContext = parameters;
            page.Disappearing += (s, e) => onDisappearingEvent();
            return PopupNavigation.Instance.PushAsync(page);
        }

        /// <summary>
        /// Shows the page as a popup (a modal page when it is not a popup page).
        /// </summary>
        public static Task PushPopupAsync(Page page)
        {
            if (page is PopupPage popup)
                return PopupNavigation.Instance.PushAsync(popup);

            return Application.Current.MainPage.Navigation.PushModalAsync(page);
        }
    }
}
