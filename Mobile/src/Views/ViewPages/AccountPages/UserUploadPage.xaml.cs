/*
 * Page that loads the url it is given in its web view.
 */
using Mobile.CustomRenderers;
using Mobile.Globals;
using Mobile.Languages;
using Mobile.Services;
using Mobile.Utility;
using Mobile.ViewModels.PageModels;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Mobile.Enums.Enums;

namespace Mobile.Views.ViewPages.AccountPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserUploadPage : ContentPage
    {
        public UserUploadPage(string url)
        {
            InitializeComponent();
            // The page only sets the web view's source here.
            VideoWebView.Source = url;
        }
    }
}
