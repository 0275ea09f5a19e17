using Xamarin.Forms;

namespace Mobile.Views
{
    /// <summary>
    /// Shows one task of the web portal in a web view.
    /// </summary>
    public class TaskDetail : ContentPage
    {
        private static TaskDetail instance;

        /// <summary>
        /// The one task page of the app, created on first use.
        /// </summary>
        public static TaskDetail Instance => instance ?? (instance = new TaskDetail());

        public TaskDetail()
        {
            Content = new WebView();
        }

        /// <summary>
        /// Shows the task at url under title.
        /// </summary>
        public void LoadURL(string url, string title)
        {
            Title = title;
            ((WebView)Content).Source = url;
        }
    }
}
