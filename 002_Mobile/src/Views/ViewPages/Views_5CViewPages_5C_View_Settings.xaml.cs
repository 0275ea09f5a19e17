using Xamarin.Forms;
using Mobile.Resources;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;
using Mobile.Views.ViewPages.QRcode;
using Project.Models.Enums_;
using Mobile.Helpers;
using Mobile.Services;
using System.Diagnostics;

namespace Mobile.Views.ViewPages
{
    public partial class _View_Settings : ContentView
    {
        public _View_Settings()
        {
            // Must run first, because it builds the XAML tree and assigns every named control.
            InitializeComponent();
            // Debug-only trace of when the view is constructed; it does nothing in release builds.
            Debug.WriteLine("Making _View_Settings");
        }
    }
}
