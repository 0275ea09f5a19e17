using System;
using Mobile.Helpers.Renderers;
using Xamarin.Forms;

namespace Mobile.Views.ViewPages
{
    /// <summary>
    /// The login page an app link opens, showing the linked address.
    /// </summary>
    public class BaseLoginPage : ContentPage
    {
        public BaseLoginPage(Uri uri)
        {
            Content = new HybridWebView { Source = uri.AbsoluteUri };
        }
    }
}
