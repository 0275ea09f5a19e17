using System.Threading.Tasks;
using Mobile.ViewModels.PageModels.LinkedAccounts;
using Project.Models.Models;
using Xamarin.Forms;

namespace Mobile.PopupViews
{
    /// <summary>
    /// The modal popup in which a linked account's verification code is entered.
    /// </summary>
    public class Verification : ContentPage
    {
        public Verification(VerificationCodeViewModel viewModel)
        {
            Title = "Verification";
            BindingContext = viewModel;
        }

        /// <summary>
        /// What the popup closed with; null until <see cref="ClosePage"/> runs.
        /// </summary>
        public ProcessResult Result { get; private set; }

        /// <summary>
        /// Keeps the result and closes the modal popup.
        /// </summary>
        public async Task ClosePage(ProcessResult result)
        {
            Result = result;
            await Navigation.PopModalAsync();
        }
    }
}
