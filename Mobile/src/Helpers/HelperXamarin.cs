using Xamarin.Forms;

namespace Mobile.Helpers
{
    public static class HelperXamarin
    {
        /// <summary>
        /// An image embedded in the app's assembly under that resource path.
        /// </summary>
        public static ImageSource MyImageSource_FromResourcePath(string resourcePath)
        {
            return ImageSource.FromResource(resourcePath, typeof(HelperXamarin).Assembly);
        }
    }
}
