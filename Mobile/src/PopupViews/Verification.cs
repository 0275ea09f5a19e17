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
            var label = new Label();
            label.SetBinding(Label.TextProperty, "Label");
            var text = new Label();
            text.SetBinding(Label.TextProperty, "DisplayText");
            var error = new Label();
            error.SetBinding(Label.TextProperty, "ErrorMessage");
            var code = new Entry { Keyboard = Keyboard.Numeric };
            code.SetBinding(Entry.TextProperty, "Value", BindingMode.OneWayToSource);
            var verify = new Button { Text = "Verify", CommandParameter = this };
            verify.SetBinding(Button.CommandProperty, "VerifyCommand");
            Content = new StackLayout { Padding = 20, Children = { label, text, code, error, verify } };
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
