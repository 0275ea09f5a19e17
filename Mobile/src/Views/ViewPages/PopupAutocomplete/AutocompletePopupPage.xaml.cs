/*
 * A popup page built from XAML through InitializeComponent. Its constructor takes a list of
 * strings, a placeholder, a callback for the chosen value and a close callback. Its private
 * handlers have the signatures of a search bar's text change, a list view's item tap and button
 * events.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;

namespace Mobile.Views.ViewPages.PopupAutocomplete
{
    public partial class AutocompletePopupPage : PopupPage
    {
        /// <summary>
        /// Callback that receives the chosen value.
        /// </summary>
        Action<string> ChangeValueFunc { set; get; }
        Action onClose { set; get; }
        /// <summary>
        /// The caller supplies the list, the placeholder and both callbacks.
        /// </summary>
        public AutocompletePopupPage(List<string> data, string placeholder, Action<string> func, Action onClose)
        {
            InitializeComponent();
        }


        /// <summary>
        /// e carries the search bar's old and new text.
        /// </summary>
        private void SearchBar_OnTextChanged(object sender, TextChangedEventArgs e)
        {

        }
        private void ListView_OnItemTapped(object sender, ItemTappedEventArgs e)
        {

        }

        private async void Close(object sender, EventArgs e)
        {

        }

        private void Ok(object sender, EventArgs e)
        {

        }
    }
}
