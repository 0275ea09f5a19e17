/*
 * Tab host page that opens on the requested tab. On each tab tap, it sets which info and swipe
 * panels the shared user profile view model shows.
 */
using Mobile.API;
using Mobile.Dependencies;
using Rg.Plugins.Popup.Extensions;
using Syncfusion.XForms.TabView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobile.Views.ViewPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NavigationPage : ContentPage
    {
        public NavigationPage(int selectedIndex = 0)
        {
            InitializeComponent();
            tabView.SelectedIndex = selectedIndex;
        }

        void TabView_TabItemTapped(object sender, TabItemTappedEventArgs e)
        {
            // Taps are ignored until a profile view model exists.
            if (App.UserProfileViewModel == null)
                return;

            // The two flags after this one are computed from the swipe state before this tap, so
            // they must be read before the assignments below overwrite it.
            bool isValidSwipe = (e.TabItemIndex == 2 || e.TabItemIndex == 3);
            bool isTopOnlyVisible = (!App.UserProfileViewModel.HasSwipeLeft && !App.UserProfileViewModel.HasSwipeRight);
            bool isDownOnlyVisible = (App.UserProfileViewModel.HasSwipeLeft || App.UserProfileViewModel.HasSwipeRight);

            App.UserProfileViewModel.HasTopInfo = (e.TabItemIndex == 1);
            App.UserProfileViewModel.HasSwipeLeft = (e.TabItemIndex == 2);
            App.UserProfileViewModel.HasSwipeRight = (e.TabItemIndex == 3);
            App.UserProfileViewModel.HasDownInfo = isValidSwipe;

            App.UserProfileViewModel.ShowSwipe = ((App.UserProfileViewModel.HasSwipeLeft || App.UserProfileViewModel.HasSwipeRight) || isValidSwipe);
            // For example, tapping tab 2 sets HasSwipeLeft and HasDownInfo, which makes ShowSwipe
            // and ShowInfo true. Tapping tab 1 sets only HasTopInfo, so ShowSwipe is false.
            App.UserProfileViewModel.ShowInfo = (App.UserProfileViewModel.HasTopInfo || isTopOnlyVisible) || (App.UserProfileViewModel.HasDownInfo || isDownOnlyVisible);
        }
    }
}
