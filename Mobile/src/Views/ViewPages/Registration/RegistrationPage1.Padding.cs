using Xamarin.Forms;

namespace Mobile.Views.ViewPages.Registration
{
    public partial class RegistrationPage1
    {
        /// <summary>
        /// Resets the padding of both layouts; the view model calls it before switching between the
        /// mobile and e-mail forms.
        /// </summary>
        public void ResetPadding()
        {
            buttomAndFormTabsLayout.Padding = new Thickness(0);
            bottomBarTabItemLayout.Padding = new Thickness(0);
        }

        /// <summary>
        /// Pads the bottom bar shown with the e-mail form.
        /// </summary>
        public void Email_Padding()
        {
            bottomBarTabItemLayout.Padding = new Thickness(0, 10);
        }
    }
}
