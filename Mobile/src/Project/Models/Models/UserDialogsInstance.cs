using Mobile;

namespace Project.Models.Models
{
    /// <summary>
    /// The dialogs behind UserDialogs.Instance.
    /// </summary>
    public class UserDialogsInstance
    {
        /// <summary>
        /// Shows an error as a toast: the title alone, or the title and the message.
        /// </summary>
        public void ErrorToast(string title, string message = null, int duration = 0)
        {
            App.ShowToastNotification(message == null ? title : title + "\n" + message);
        }
    }
}
