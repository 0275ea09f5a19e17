namespace Project.Models.PostModels
{
    /// <summary>
    /// The push token sent to the backend: the current one, or the old one on logout.
    /// </summary>
    public class FirebasePostModal
    {
        public string Token { get; set; }
        public string OldToken { get; set; }
    }
}
