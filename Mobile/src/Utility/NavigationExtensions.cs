using System.Threading.Tasks;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Mobile.Utility
{
    /// <summary>
    /// Popup navigation from a page's Navigation.
    /// </summary>
    public static class NavigationExtensions
    {
        /// <summary>
        /// Closes the popup on top of the popup stack.
        /// </summary>
        public static Task PopPopupAsync(this INavigation navigation)
        {
            return PopupNavigation.Instance.PopAsync();
        }
    }
}
