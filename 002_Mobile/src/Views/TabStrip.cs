using Xamarin.Forms;

namespace Mobile.Views
{
    /// <summary>
    /// The app's tab bar.
    /// </summary>
    public class TabStrip : TabbedPage
    {
        private static TabStrip instance;
        private int selectedIndex;

        /// <summary>
        /// The one tab bar of the app, created on first use.
        /// </summary>
        public static TabStrip Instance => instance ?? (instance = new TabStrip());

        /// <summary>
        /// The index of the selected tab; setting it shows that tab when the bar has it.
        /// </summary>
        public int selectionIndex
        {
            get => selectedIndex;
            set
            {
                selectedIndex = value;
                if (value >= 0 && value < Children.Count)
                    CurrentPage = Children[value];
            }
        }
    }
}
