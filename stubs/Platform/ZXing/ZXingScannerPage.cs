// Stand-in for ZXing.Net.Mobile.Forms.ZXingScannerPage (the camera page that scans a QR code): instead
// of the camera it decodes the image file MOBILE_QR_IMAGE (binary PGM "P5" or PPM "P6") with ZXing.Net
// each time the page appears.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Stubs;
using Xamarin.Forms;
using ZXing;
using ZXing.Common;

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingScannerPage : ContentPage
    {
        /// <summary>
        /// Raised with each code read.
        /// </summary>
        public event Action<Result> OnScanResult;

        protected override void OnAppearing()
        {
            base.OnAppearing();
            Scan();
        }

        /// <summary>
        /// Reads the QR code in MOBILE_QR_IMAGE and raises OnScanResult with it; raises nothing when
        /// no file is set or no code is found.
        /// </summary>
        void Scan()
        {
            string path = StandInSettings.Get("MOBILE_QR_IMAGE", string.Empty);
            if (path.Length == 0)
                return;

            byte[] luminance = ReadLuminance(File.ReadAllBytes(path), out int width, out int height);
            var reader = new BarcodeReaderGeneric
            {
                Options = new DecodingOptions
                {
                    TryHarder = true,
                    PossibleFormats = new List<BarcodeFormat> { BarcodeFormat.QR_CODE }
                }
            };
            Result result = reader.Decode(new RGBLuminanceSource(luminance, width, height, RGBLuminanceSource.BitmapFormat.Gray8));
            if (result != null)
            {
                OnScanResult?.Invoke(result);
            }
        }

        /// <summary>
        /// One grey byte per pixel from a binary PGM (P5) or PPM (P6) file.
        /// </summary>
        static byte[] ReadLuminance(byte[] file, out int width, out int height)
        {
            int position = 0;
            string magic = NextToken(file, ref position);
            if (magic != "P5" && magic != "P6")
                throw new FormatException("The QR image must be a binary PGM (P5) or PPM (P6) file.");
            width = int.Parse(NextToken(file, ref position));
            height = int.Parse(NextToken(file, ref position));
            int maxValue = int.Parse(NextToken(file, ref position));
            position++; // the single white-space character before the pixels

            int channels = magic == "P6" ? 3 : 1;
            int sampleBytes = maxValue > 255 ? 2 : 1;
            var luminance = new byte[width * height];
            for (int pixel = 0; pixel < luminance.Length; pixel++)
            {
                int[] sample = new int[channels];
                for (int channel = 0; channel < channels; channel++)
                {
                    int value = file[position++];
                    if (sampleBytes == 2)
                        value = (value << 8) | file[position++];
                    sample[channel] = value * 255 / maxValue;
                }
                luminance[pixel] = channels == 1
                    ? (byte)sample[0]
                    : (byte)((sample[0] * 299 + sample[1] * 587 + sample[2] * 114) / 1000);
            }
            return luminance;
        }

        /// <summary>
        /// The next header word, skipping white space and "#" comments.
        /// </summary>
        static string NextToken(byte[] file, ref int position)
        {
            while (true)
            {
                while (char.IsWhiteSpace((char)file[position]))
                    position++;
                if (file[position] != '#')
                    break;
                while (file[position] != '\n')
                    position++;
            }
            var token = new StringBuilder();
            while (!char.IsWhiteSpace((char)file[position]))
                token.Append((char)file[position++]);
            return token.ToString();
        }
    }
}
