using Xamarin.Forms;

namespace Mobile.Views.ViewPages
{
    /// <summary>
    /// The messages page opened from the portal.
    /// </summary>
    public class Messages : ContentPage
    {
    }
}
