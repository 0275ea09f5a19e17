using System.IO;

namespace Project.Models.Models
{
    /// <summary>
    /// An image to upload.
    /// </summary>
    public class ImageFile
    {
        public Stream ImageSource { get; set; }
    }
}
