using Xamarin.Forms;

namespace Mobile.Views.Tasks.Roots
{
    /// <summary>
    /// The page a newly registered user lands on.
    /// </summary>
    public class TasksPage : ContentPage
    {
        public TasksPage(string appSession)
        {
            Title = "Tasks";
        }
    }
}
