using Mobile.ViewModels.ViewPages;
using Xamarin.Forms;
using Mobile.Views.PopUpPages;
using Mobile.Resources;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;
using Mobile.Views.ViewPages.QRcode;
using Project.Models.Enums_;
using Mobile.Helpers;
using Mobile.Controllers;
using Mobile.Views.ViewPages.Languages;
using Mobile.Services;
using Mobile.Views.ViewPages.Wallet;
using Mobile.Views.ViewPages.LookForPeopleFriendsFamous;
using Mobile.Views.ViewPages.TotalContributions;
using Mobile.Views.ViewPages.WithdrawsAndTransfers;
using Mobile.Views.ViewPages.Instructions;
using Mobile.Views.ViewPages.AccountTalreVex_ContactUs;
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
