using Xamarin.Forms;

namespace Mobile
{
    /// <summary>
    /// The signed-in shell: one item holding the app's tab page.
    /// </summary>
    public class AppShell : Shell
    {
        /// <summary>
        /// Fills the shell with the tab page and returns it, ready to become the main page.
        /// </summary>
        public Page InitView()
        {
            Items.Add(new ShellContent { Content = new Views.ViewPages.NavigationPage() });
            SetTabView();
            return this;
        }

        /// <summary>
        /// Resets the shell to its first item, with the pages pushed over its tabs taken off.
        /// </summary>
        public void SetTabView()
        {
            if (Items.Count > 0)
                CurrentItem = Items[0];
            Navigation.PopToRootAsync(false);
        }
    }
}
