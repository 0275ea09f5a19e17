using System;
using System.Collections.Generic;
using System.Linq;
using Mobile.Helpers;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Mobile.Resource.Roots.PopupPages
{
    /// <summary>
    /// The searchable list popup the registration screen opens for countries and cities. Its binding
    /// context is the parameters of NavigationMethods.PopPopupAsync ("popupTitle", "search", "data");
    /// the item tapped is kept under "ChosenMultiSelectableItems" and closes the popup.
    /// </summary>
    public class PopupPageWithTitleAndSearchBar : PopupPage
    {
        readonly Label title = new Label();
        readonly SearchBar search = new SearchBar();
        readonly ListView list = new ListView();
        string[] data = new string[0];

        public PopupPageWithTitleAndSearchBar()
        {
            search.TextChanged += (s, e) => list.ItemsSource = data.Where(d => d.IndexOf(e.NewTextValue ?? "", StringComparison.OrdinalIgnoreCase) >= 0).ToList();
            list.ItemSelected += async (s, e) =>
            {
                if (e.SelectedItem == null) return;
                CacheDataHelper.SetValue("ChosenMultiSelectableItems", new List<string> { (string)e.SelectedItem });
                await PopupNavigation.Instance.RemovePageAsync(this);
            };
            Content = new StackLayout { Children = { title, search, list } };
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (!(BindingContext is Dictionary<string, object> parameters)) return;
            CacheDataHelper.SetValue("ChosenMultiSelectableItems", null);
            title.Text = parameters["popupTitle"] as string;
            search.IsVisible = (bool)parameters["search"];
            data = (string[])parameters["data"];
            list.ItemsSource = data;
        }
    }
}
