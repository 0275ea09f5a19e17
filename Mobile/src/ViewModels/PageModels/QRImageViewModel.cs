/*
 * Holds a QR code string for display; QRCode writes through the private _qrCode setter into the
 * qrCode field.
 */
using RestSharp;
using Newtonsoft.Json;
using Xamarin.Forms;
using Mobile.Models;

namespace Mobile.ViewModels.PageModels
{
    public class QRImageViewModel : BaseViewModel
    {

        string qrCode;

        string _qrCode { set => qrCode = value; }
        public string QRCode
        {
            set =>  _qrCode = value;
        }

        public QRImageViewModel()
        {
 
        }
    }
}
