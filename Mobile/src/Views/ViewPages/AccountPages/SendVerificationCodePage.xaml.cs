/*
 * One page both sends and verifies a code, and the view model's CodeSent flag chooses which.
 */
using System;
using Mobile.Business;
using Mobile.Controls;
using Mobile.Languages;
using Mobile.Services;
using Mobile.Utility;
using Mobile.ViewModels.PageModels.LinkedAccounts;
using Xamarin.Forms;
using Project.Models.Utility;
using static Mobile.Enums.Enums;
using Project.Models.ResponseModels.LinkedAccount;

namespace Mobile.Views.ViewPages.AccountPages
{
    public partial class SendVerificationCodePage : ContentPage
    {
        public SendVerificationCodePage(VerificationCodeViewModel model)
        {
            InitializeComponent();
            BindingContext = model;

            // CodeSent false sets the Send action and the send label. True sets Verify with the
            // verify label and moves focus to the code entry.
            if (!model.CodeSent)
            {
                model.NetworkAction = NetworkAction.Send;
                model.SendButtonText = Strings.Button_SendCode;
            }
            else
            {
                model.NetworkAction = NetworkAction.Verify;
                model.SendButtonText = Strings.Button_VerifyCode;

                // Called from the constructor, before the page is shown on screen.
                SecurityCode.Focus();
            }
        }

        private async void Button_Close(Object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }
    }
}
