/*
 * Describes a social-login profile as three nested types shaped like the profile JSON: the profile
 * holds a Picture, and the Picture holds a Data with the image's URL, size and silhouette flag.
 */
namespace Mobile.Models
{
    using Newtonsoft.Json;
    using Project.Models.Models;
    public class FacebookProfileModel
    {
        public string id;
        public string name;
        public FacebookPhotos photos;
        private Picture picture;
        private string userId;

        private string firstName;

        private string lastName;
        public string email;

        public string Id { set { id = value; } }
        public Picture Picture { set { picture = value; } }
        public string UserId { set { userId = value; } }
        /// <summary>
        /// JsonProperty maps the snake_case keys first_name and last_name onto these properties;
        /// the other properties match their keys by name.
        /// </summary>
        [JsonProperty("first_name")]
        public string FirstName { set { firstName = value; } }
        [JsonProperty("last_name")]
        public string LastName { set { lastName = value; } }
        public string Email { set { email = value; } }


    }

    public class Data
    {
        private bool is_silhouette;
        private int height;
        private string url;
        private int width;
        [JsonProperty("is_silhouette")]
        public bool IsSilhouette { set { is_silhouette = value; } }
        public int Height { set { height = value; } }
        public string Url { set { url = value; } }
        public int Width { set { width = value; } }
    }

    /// <summary>
    /// Wraps Data one level down, so the picture object's nested data key maps onto it.
    /// </summary>
    public class Picture
    {
        private Data data;
        public Data Data { set { data = value; } }

    }


}
