// Stand-in for Syncfusion.XForms.TabView (the vendor's tab bar): a ContentView that keeps the selected
// tab and reports taps; a run or a test taps a tab through RaiseTabItemTapped.
using System;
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

    public class SfTabView : ContentView
    {
        public int SelectedIndex { get; set; }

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
