using Mobile.ViewModels;
using Xamarin.Forms;

namespace Mobile.Pages
{
    /// <summary>
    /// The My Reviews page opened from the settings screen.
    /// </summary>
    public class MyPostsListPage : ContentPage
    {
        public MyPostsListPage()
        {
            Title = "My Reviews";
        }
    }

    /// <summary>
    /// The view model App.Navigator binds to <see cref="MyPostsListPage"/>.
    /// </summary>
    public class MyPostsListViewModel : BaseViewModel
    {
    }
}
