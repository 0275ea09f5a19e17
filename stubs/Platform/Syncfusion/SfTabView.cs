// Stand-in for Syncfusion.XForms.TabView (the vendor's tab bar): a ContentView holding tab items,
// showing the selected item's content and reporting taps; a run or a test taps a tab through
// RaiseTabItemTapped.
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Syncfusion.XForms.TabView
{
    public class TabItemTappedEventArgs : EventArgs
    {
        public TabItemTappedEventArgs(int tabItemIndex)
        {
            TabItemIndex = tabItemIndex;
        }

        public int TabItemIndex { get; }
    }

    /// <summary>
    /// One tab: its title in the bar and the view it shows.
    /// </summary>
    public class SfTabItem : BindableObject
    {
        public string Title { get; set; }

        public View Content { get; set; }
    }

    [ContentProperty(nameof(Items))]
    public class SfTabView : ContentView
    {
        int selectedIndex;

        public ObservableCollection<SfTabItem> Items { get; } = new ObservableCollection<SfTabItem>();

        /// <summary>
        /// The selected tab; its content is the one shown.
        /// </summary>
        public int SelectedIndex
        {
            get => selectedIndex;
            set
            {
                selectedIndex = value;
                if (value >= 0 && value < Items.Count)
                    Content = Items[value].Content;
            }
        }

        public event EventHandler<TabItemTappedEventArgs> TabItemTapped;

        /// <summary>
        /// The user taps tab index: it is reported, then selected.
        /// </summary>
        public void RaiseTabItemTapped(int index)
        {
            TabItemTapped?.Invoke(this, new TabItemTappedEventArgs(index));
            SelectedIndex = index;
        }
    }
}
