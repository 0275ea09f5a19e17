using System.Threading.Tasks;

namespace Mobile
{
    public static class ImageService
    {
        /// <summary>
        /// Access to the photo library; this platform asks no permission for it, so it is always
        /// granted.
        /// </summary>
        public static Task<bool> GetPhotoLibraryPermission()
        {
            return Task.FromResult(true);
        }
    }
}
