using Syncfusion.XForms.TabView;

namespace Mobile.Views
{
    /// <summary>
    /// The app's tab bar: the tab view of the signed-in shell.
    /// </summary>
    public class TabStrip : SfTabView
    {
        private static TabStrip instance;

        public TabStrip()
        {
            instance = this;
        }

        /// <summary>
        /// The tab bar last shown by the shell, or a new one before the shell exists.
        /// </summary>
        public static TabStrip Instance => instance ?? new TabStrip();
    }
}
