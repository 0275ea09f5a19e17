using Mobile.Controls;
using Xamarin.Forms;

namespace Mobile
{
    /// <summary>
    /// The account page AccountDetailViewModel creates for its country and town/city look-ups.
    /// </summary>
    public class AccountDetailPage : ContentPage
    {
        public BorderlessEntry _countryEntry { get; } = new BorderlessEntry();

        public BorderlessEntry _townCityEntry { get; } = new BorderlessEntry();

        public AccountDetailPage()
        {
            Content = new StackLayout { Children = { _countryEntry, _townCityEntry } };
        }
    }
}
