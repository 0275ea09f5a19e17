using System;
using System.IO;
using Project.Models.Enums_;
using Xamarin.Forms;
using ZXing;
using ZXing.Common;
using ZXing.Rendering;

namespace Mobile.Views.ViewPages
{
    /// <summary>
    /// Renders a code as a QR image for _QrImage.
    /// </summary>
    public class _QrImageViewModel : IDisposable
    {
        byte[] bitmap;

        /// <summary>
        /// The code as a QR image (a 32-bit BMP); null once disposed.
        /// </summary>
        public ImageSource QrImage { get; private set; }

        public _QrImageViewModel(string code, QR_Type type)
        {
            PixelData pixels = new BarcodeWriterPixelData
            {
                Format = BarcodeFormat.QR_CODE,
                Options = new EncodingOptions { Width = 300, Height = 300, Margin = 1 }
            }.Write(code);
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                writer.Write(new[] { (byte)'B', (byte)'M' });
                writer.Write(54 + pixels.Pixels.Length);
                writer.Write(0);
                writer.Write(54);
                // BITMAPINFOHEADER: a negative height stores the rows top down.
                foreach (int value in new[] { 40, pixels.Width, -pixels.Height, 32 << 16 | 1, 0, pixels.Pixels.Length, 0, 0, 0, 0 })
                    writer.Write(value);
                writer.Write(pixels.Pixels);
                bitmap = stream.ToArray();
            }
            QrImage = ImageSource.FromStream(() => new MemoryStream(bitmap));
        }

        public void Dispose()
        {
            QrImage = null;
            bitmap = null;
        }
    }
}
