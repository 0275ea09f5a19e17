using System.Threading.Tasks;
using Xamarin.Forms;

namespace Mobile
{
    public static class StartPages
    {
        /// <summary>
        /// Closes the modal page on top of the main page.
        /// </summary>
        public static Task PopModalAsync()
        {
            return Application.Current.MainPage.Navigation.PopModalAsync();
        }
    }
}
