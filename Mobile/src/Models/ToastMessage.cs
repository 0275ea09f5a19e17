namespace Mobile.Models
{
    /// <summary>
    /// A toast sent on MessagingCenter's "showToastMessage": its icon name and text.
    /// </summary>
    public class ToastMessage
    {
        public string icon { get; set; }
        public string message { get; set; }
    }
}
