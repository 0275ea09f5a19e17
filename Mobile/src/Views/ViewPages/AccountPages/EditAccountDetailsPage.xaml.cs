/*
 * Code-behind for a Xamarin.Forms page whose constructor only builds the layout defined in XAML
 * and writes a debug trace.
 */
using Mobile.Helpers;
using Mobile.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Diagnostics;

namespace Mobile.Views.ViewPages.AccountPages
{
    public partial class EditAccountDetailsPage : ContentPage
    {
        public EditAccountDetailsPage()
        {
            InitializeComponent();
            Debug.WriteLine("Making EditAccountDetailsPage");
        }
    }
}
