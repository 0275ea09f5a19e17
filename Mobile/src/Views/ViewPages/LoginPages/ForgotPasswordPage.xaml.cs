using System;
using Mobile.Business;
using Mobile.Controls;
using Mobile.Languages;
using Mobile.Services;
using Mobile.Utility;
using Mobile.ViewModels.PageModels;
using Xamarin.Forms;
using Project.Models.Utility;
using static Mobile.Enums.Enums;

namespace Mobile.Views.ViewPages.LoginPages
{
    public partial class ForgotPasswordPage : ContentPage
    {
        public ForgotPasswordPage()
        {
            InitializeComponent();
            BindingContext = new ViewModels.PageModels.Login.ForgotPasswordViewModel();
        }
        /// <summary>
        /// Goes back the way the page was opened: it is pushed on the login page's stack.
        /// </summary>
        private async void Button_Close(Object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }
    }
}
