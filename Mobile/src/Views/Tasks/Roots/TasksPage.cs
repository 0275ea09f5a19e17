using Mobile.ViewModels.PageModels;
using Mobile.Views.ViewPages;
using Xamarin.Forms;

namespace Mobile.Views.Tasks.Roots
{
    /// <summary>
    /// The page a newly registered user lands on: it leads the user to sign in.
    /// </summary>
    public class TasksPage : ContentPage
    {
        public TasksPage(string appSession)
        {
            Title = "Tasks";
            var signIn = new Button { Text = "Sign In" };
            signIn.Clicked += (s, e) => Navigation.PushAsync(new LoginPage { BindingContext = new LoginViewModel() });
            Content = signIn;
        }
    }
}
