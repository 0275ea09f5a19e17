using System;
using Project.Models.Enums_;

namespace Mobile.Views.ViewPages
{
    /// <summary>
    /// Renders a code as a QR image for _QrImage.
    /// </summary>
    public class _QrImageViewModel : IDisposable
    {
        public _QrImageViewModel(string code, QR_Type type)
        {
            throw new NotImplementedException("QR scanning and QR images, destinations near me, GPS, tap grid, tab bar");
        }

        public void Dispose()
        {
        }
    }
}
