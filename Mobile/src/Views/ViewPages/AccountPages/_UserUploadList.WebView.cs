using Xamarin.Forms;

namespace Mobile.Views.ViewPages.AccountPages
{
    public partial class _UserUploadList
    {
        /// <summary>
        /// The web view named in _UserUploadList.xaml; the hand-written InitializeComponent sets no
        /// fields, so it is looked up by name.
        /// </summary>
        private WebView brwUser => this.FindByName<WebView>("brwUser");
    }
}
