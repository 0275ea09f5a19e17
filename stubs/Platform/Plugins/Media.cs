// Stand-in for Plugin.Media (picking a photo from the phone's gallery): the photo picked is the file
// MOBILE_PHOTO_FILE; unset means the user picked nothing.
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;
using Stubs;

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static IMedia Current { get; } = new StandInMedia();
    }

    class StandInMedia : IMedia
    {
        public bool IsPickPhotoSupported => true;

        public Task<MediaFile> PickPhotoAsync()
        {
            string path = StandInSettings.Get("MOBILE_PHOTO_FILE", string.Empty);
            return Task.FromResult(path.Length == 0 ? null : new MediaFile(path));
        }
    }
}

namespace Plugin.Media.Abstractions
{
    public interface IMedia
    {
        bool IsPickPhotoSupported { get; }

        Task<MediaFile> PickPhotoAsync();
    }

    public class MediaFile
    {
        public MediaFile(string path)
        {
            Path = path;
        }

        public string Path { get; }

        /// <summary>
        /// A new read stream over the file each time.
        /// </summary>
        public Stream GetStream()
        {
            return File.OpenRead(Path);
        }
    }
}
