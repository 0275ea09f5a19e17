using Xamarin.Forms;

namespace Mobile.Views
{
    /// <summary>
    /// Shows one task of the web portal in a web view, in the shell's tasks tab.
    /// </summary>
    public class TaskDetail : ContentView
    {
        private static TaskDetail instance;

        /// <summary>
        /// The one task view of the app, created on first use.
        /// </summary>
        public static TaskDetail Instance => instance ?? (instance = new TaskDetail());

        public TaskDetail()
        {
            Content = new WebView();
        }

        /// <summary>
        /// Shows the task at url; the tab keeps its own title.
        /// </summary>
        public void LoadURL(string url, string title)
        {
            ((WebView)Content).Source = url;
        }
    }
}
