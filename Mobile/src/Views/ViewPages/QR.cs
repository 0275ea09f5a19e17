using Xamarin.Forms;

namespace Mobile.Views.ViewPages
{
    /// <summary>
    /// Shows a membership QR image and its membership number.
    /// </summary>
    public class QR : ContentPage
    {
        private readonly Image image = new Image { IsVisible = false };
        private readonly Label number = new Label { HorizontalTextAlignment = TextAlignment.Center };

        public QR()
        {
            Content = new StackLayout { Children = { image, number } };
        }

        public ImageSource ImageSource { set { image.Source = value; } }

        public string MembershipNumber { set { number.Text = value; } }

        /// <summary>
        /// True when the image came from the server; the image shows only then.
        /// </summary>
        public bool API { set { image.IsVisible = value; } }
    }
}
