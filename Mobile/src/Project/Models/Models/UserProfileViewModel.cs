namespace Project.Models.Models
{
    /// <summary>
    /// Which parts of the profile view show, as the tab bar sets them.
    /// </summary>
    public class UserProfileViewModel
    {
        public bool HasSwipeLeft { get; set; }
        public bool HasSwipeRight { get; set; }
        public bool HasTopInfo { get; set; }
        public bool HasDownInfo { get; set; }
        public bool ShowSwipe { get; set; }
        public bool ShowInfo { get; set; }
    }
}
