using System;
using System.Linq;
using System.Threading;
using Backend;
using Microsoft.AspNetCore.Builder;
using Stubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests.Support
{
    /// <summary>
    /// Starts the backend stand-in on a free loopback port, points the app at it and gives each test
    /// fresh app data.
    /// </summary>
    public sealed class Host : IDisposable
    {
        /// <summary>
        /// Loads the app's assembly before anything asks DependencyService, as a phone's start does, so
        /// the app's [assembly: Dependency] registrations are found.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void LoadApp() => _ = typeof(Mobile.App).Assembly;

        private readonly WebApplication _server;

        public Store Store { get; } = new Store();

        public Host(bool online = true)
        {
            PlatformStandIn.Install();
            Rg.Plugins.Popup.Services.PopupNavigation.Instance.Clear();
            PlatformStandIn.Shown.Clear();
            Environment.SetEnvironmentVariable("MOBILE_DATA_DIR", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "mobile-tests-" + Guid.NewGuid().ToString("N")));
            Environment.SetEnvironmentVariable("MOBILE_NETWORK", online ? "online" : "offline");
            _server = Server.Create(new[] { "--urls", "http://127.0.0.1:0" }, Store);
            _server.StartAsync().GetAwaiter().GetResult();
            Environment.SetEnvironmentVariable("MOBILE_API_URL", _server.Urls.First());
        }

        /// <summary>
        /// Runs main-thread work until the condition holds or five seconds pass.
        /// </summary>
        public static bool Until(Func<bool> condition)
        {
            var end = DateTime.UtcNow.AddSeconds(5);
            while (DateTime.UtcNow < end)
            {
                PlatformStandIn.RunPending();
                if (condition())
                    return true;
                Thread.Sleep(10);
            }
            return condition();
        }

        /// <summary>
        /// Whether the user is shown this line ("[alert] …", "[toast] …") within five seconds.
        /// </summary>
        public static bool Saw(string line) => Until(() => PlatformStandIn.Shown.Contains(line));

        /// <summary>
        /// Presses the shown button with this text in the view.
        /// </summary>
        public static void Press(Xamarin.Forms.Element view, string text) =>
            ((Xamarin.Forms.IButtonController)view.Descendants().OfType<Xamarin.Forms.Button>().First(b => b.Text == text && b.IsVisible)).SendClicked();

        public void Dispose()
        {
            _server.StopAsync().GetAwaiter().GetResult();
            _server.DisposeAsync().AsTask().GetAwaiter().GetResult();
            // What the test left running ends now, so none of it reaches the next test's app.
            var end = DateTime.UtcNow.AddMilliseconds(100);
            while (DateTime.UtcNow < end)
            {
                try { PlatformStandIn.RunPending(); } catch (Exception) { }
                Thread.Sleep(10);
            }
        }
    }
}
