// Stand-in for Rg.Plugins.Popup.Pages.PopupPage (a page shown over the app by the popup plugin):
// a ContentPage that PopupNavigation shows and hides.
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
    }
}
