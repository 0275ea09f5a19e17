using Mobile.ViewModels.PageModels.LinkedAccounts;
using Xamarin.Forms;

namespace Mobile.Pages.LinkedAccounts
{
    /// <summary>
    /// Shows the signed-in user's linked accounts; the list view is bound to a LinkedAccountsViewModel.
    /// </summary>
    public class LinkedAccountsPage : ContentPage
    {
        public LinkedAccountsPage()
        {
            Title = "Linked Accounts";
            LinkedAccounts = new ContentView { BindingContext = new LinkedAccountsViewModel() };
            Content = LinkedAccounts;
        }

        /// <summary>
        /// The view that shows the accounts; its BindingContext is the page's LinkedAccountsViewModel.
        /// </summary>
        public ContentView LinkedAccounts { get; }
    }
}
