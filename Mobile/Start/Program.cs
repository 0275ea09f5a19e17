// The phone's part of starting the app, and no more: installs the platform stand-in, creates the
// real App, sets it as Application.Current, sends it Start and runs the queued main-thread work.
using System;
using System.Threading;
using Mobile;
using Mobile.Views.ViewPages;
using Stubs;
using Xamarin.Forms;

namespace Start
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            PlatformStandIn.Install();
            var app = new App();
            Application.Current = app;
            app.SendStart();

            // The start's sign-in runs in the background; give it a moment, running main-thread work.
            for (int i = 0; i < 20; i++)
            {
                PlatformStandIn.RunPending();
                Thread.Sleep(100);
            }

            Console.WriteLine($"Main page: {app.MainPage?.GetType().FullName}");
            Console.WriteLine($"Home web view: {(HomeAccountDetail.HomeWebview?.Source as UrlWebViewSource)?.Url}");
        }
    }
}
