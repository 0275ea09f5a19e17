using Rg.Plugins.Popup.Pages;

namespace Mobile.Resource.Roots.PopupPages
{
    /// <summary>
    /// The searchable list popup the registration screen opens for countries and cities.
    /// </summary>
    public class PopupPageWithTitleAndSearchBar : PopupPage
    {
    }
}
