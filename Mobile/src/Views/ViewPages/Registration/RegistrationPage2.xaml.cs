/*
 * Code-behind for the second registration step. It reuses the view model from step one and gives
 * it a register command before binding to it. Back and close unwind the modal navigation, and the
 * terms and privacy pages open on top of this one as further modals.
 */
using Mobile.Helpers;
using Project.Models.Enums_;
using Xamarin.Forms;
using Mobile.Services;
using Mobile.Resources;
using Mobile.Views.ViewPages;

namespace Mobile.Views.ViewPages.Registration
{
    public partial class RegistrationPage2 : ContentPage
    {
        public RegistrationPage2(ViewModels.PageModels.RegistrationPage1ViewModel vm)
        {
            #region InitializeComponent()

            InitializeComponent();

            #endregion

            // The command is assigned before BindingContext so that bindings see it when the
            // context is set. A later assignment would need a property-change notice to reach the
            // view.
            vm.RegisterCommand = new Command(vm.Register);
            BindingContext = vm;
        }

        protected override void OnDisappearing()
        {
        }

        protected void DisposeBindingContext()
        {

        }

        #region events
        private async void GoBack(object sender, System.EventArgs e)
        {
            // Back dismisses only this modal and returns to whatever lies beneath it.
            await Navigation.PopModalAsync();
        }
        private async void Button_Close(object sender, System.EventArgs e)
        {
            // Close first removes this modal and then pops the top page of the main navigation
            // stack. The whole registration flow is left in one tap.
            await Navigation.PopModalAsync();
            await Application.Current.MainPage.Navigation.PopAsync();
        }


        // This page is shown as a modal, so the pages open over it as modals too.
        private async void Goto_Terms(object sender, System.EventArgs e)
        {
            await Navigation.PushModalAsync(new Pages.TermsAndConditionPage());
        }

        private async void Goto_Privacy(object sender, System.EventArgs e)
        {
            await Navigation.PushModalAsync(new Pages.PrivacyPolicyPage());
        }

        #endregion
    }
}
