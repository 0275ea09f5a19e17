using System;
using Mobile;
using Xamarin.Forms;

namespace Project.UtilityLibary.URLS
{
    public static class URLClass
    {
        /// <summary>
        /// The image at the given path on the app's backend.
        /// </summary>
        public static ImageSource GetImageSource(string path)
        {
            return ImageSource.FromUri(new Uri(ApplicationSettings.APIEndpointUrl + "/" + (path ?? string.Empty).TrimStart('/')));
        }
    }
}
