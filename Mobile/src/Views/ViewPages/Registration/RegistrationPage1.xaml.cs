/*
 * Runs the first registration step. It builds the page from XAML, then creates one
 * RegistrationPage1ViewModel that this page and the second step share. It wires that view model's
 * commands and feeds gender picker choices into it.
 */
using Mobile.Helpers;
using Mobile.Resources;
using Project.Models.Enums_;
using Xamarin.Forms;
using Mobile.Services;
using Mobile.Views.ViewPages;

namespace Mobile.Views.ViewPages.Registration
{
    public partial class RegistrationPage1 : ContentPage
    {
        public RegistrationPage1()
        {
            #region InitializeComponent()

            // Builds the XAML tree; named controls are null until this returns.
            InitializeComponent();

            #endregion

            // The second page is built here with the same view model, so both steps read and write
            // one state, and its constructor adds RegisterCommand to it.
            var vm = new ViewModels.PageModels.RegistrationPage1ViewModel { RootPage1 = this };
            vm.RootPage2 = new RegistrationPage2(vm);
            vm.UseEmailCommand = new Command(() => vm.UseEmail(true));
            vm.UseMobileCommand = new Command(() => vm.UseMobile(false));
            // The button's enabled state follows AreButtonsEnabled only when the command's
            // ChangeCanExecute is raised.
            vm.NextPageCommand = new Command(() => vm.NextPage(vm.IsUseEmail), () => vm.AreButtonsEnabled);
            BindingContext = vm;
            // SelectedItem is null when nothing is selected, and then Gender becomes null.
            genderPicker.SelectedIndexChanged += (s, e) => vm.Gender = genderPicker.SelectedItem?.ToString();
        }

        /// <summary>
        /// Runs whenever the page is covered or removed, so it can run more than once per instance.
        /// </summary>
        protected override void OnDisappearing()
        {
            
        }

        protected void DisposeBindingContext()
        {

        }

        #region events


        private async void Goto_Terms(object sender, System.EventArgs e)
        {
            // Uses the app navigator with the page and view model types, not a direct push on this
            // page's Navigation.
            await App.Navigator.PushAsync<Pages.TermsAndConditionPage, Pages.TermsAndConditionViewModel>();
        }

        private async void Goto_Privacy(object sender, System.EventArgs e)
        {
            await App.Navigator.PushAsync<Pages.PrivacyPolicyPage, Pages.PrivacyPolicyViewModel>();
        }

        #endregion
    }
}
