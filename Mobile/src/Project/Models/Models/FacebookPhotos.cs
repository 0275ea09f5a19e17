namespace Project.Models.Models
{
    /// <summary>
    /// The photos of a Facebook profile.
    /// </summary>
    public class FacebookPhotos
    {
        public FacebookPhoto[] data { get; set; }
    }

    public class FacebookPhoto
    {
        public string picture { get; set; }
    }
}
