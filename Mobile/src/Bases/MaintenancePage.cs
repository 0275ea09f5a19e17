using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Mobile.Bases
{
    /// <summary>
    /// Popup that shows the Message of its binding context (a process result).
    /// </summary>
    public class MaintenancePage : PopupPage
    {
        public MaintenancePage()
        {
            Label message = new Label();
            message.SetBinding(Label.TextProperty, "Message");
            Content = message;
        }
    }
}
