using System.Threading.Tasks;
using Xamarin.Forms;

namespace Mobile.Helpers
{
    /// <summary>
    /// Shows a full page (such as the QR scanner) over the app, as a modal page.
    /// </summary>
    public class CustomPopupNavigation
    {
        public static CustomPopupNavigation Instance { get; } = new CustomPopupNavigation();

        public Task PushAsync(Page page, bool animate)
        {
            return Application.Current.MainPage.Navigation.PushModalAsync(page, animate);
        }
    }
}
