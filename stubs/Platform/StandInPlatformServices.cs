// Stand-in for the phone's Xamarin.Forms platform services (IPlatformServices), its animation ticker,
// its system resources and its per-app file store: main-thread work goes to PlatformStandIn's queue.
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Stubs
{
    class StandInPlatformServices : IPlatformServices
    {
        /// <summary>
        /// Always false here, so callers never marshal to the main thread; the real platforms
        /// return true when called off the UI thread.
        /// </summary>
        public bool IsInvokeRequired => false;

        /// <summary>
        /// Fixed to Light, whatever theme is chosen, where a device reports its system theme.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string RuntimePlatform => StandInSettings.Get("MOBILE_PLATFORM", "Android");

        public void BeginInvokeOnMainThread(Action action)
        {
            PlatformStandIn.Enqueue(action);
        }

        public Ticker CreateTicker()
        {
            return new StandInTicker();
        }

        public Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        public string GetHash(string input)
        {
            return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();
        }

        public string GetMD5Hash(string input)
        {
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 12;
                case NamedSize.Medium: return 16;
                case NamedSize.Large: return 20;
                case NamedSize.Body: return 16;
                case NamedSize.Header: return 14;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Caption: return 12;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name)
        {
            // Every name gives Color.Default here, while the platforms return their system colours
            // for the names they know.
            return Color.Default;
        }

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            // Gives a null stream without fetching the address, where the platforms download it.
            return Task.FromResult<Stream>(null);
        }

        public IIsolatedStorageFile GetUserStoreForApplication()
        {
            return new StandInFileStore();
        }

        public void OpenUriAction(Uri uri)
        {
            PlatformStandIn.Show("open", uri.ToString());
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            PlatformStandIn.AddTimer(interval, callback);
        }

        public void QuitApplication()
        {
            PlatformStandIn.Show("quit", "application");
        }

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            // Every view measures zero by zero here, where the platforms measure the native
            // control.
            return new SizeRequest(new Size(0, 0));
        }
    }

    /// <summary>
    /// Sends animation signals about sixty times a second, through the main-thread queue, while
    /// Xamarin.Forms has animations running.
    /// </summary>
    class StandInTicker : Ticker
    {
        Timer timer;
        int busy;

        protected override void EnableTimer()
        {
            timer = new Timer(_ =>
            {
                if (Interlocked.Exchange(ref busy, 1) == 1)
                    return;
                PlatformStandIn.Enqueue(() =>
                {
                    try
                    {
                        SendSignals();
                    }
                    finally
                    {
                        busy = 0;
                    }
                });
            }, null, 0, 16);
        }

        protected override void DisableTimer()
        {
            timer?.Dispose();
            timer = null;
        }
    }

    class StandInSystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            // Application's constructor asks for these right after it becomes Application.Current.
            var app = Application.Current;
            PlatformStandIn.Watch(app);
            // Every web view picks up this implicit style of the app's when it is created, which
            // attaches the web engine; the app's own XAML may replace its resources later.
            AddWebEngine(app);
            app.PropertyChanged += (s, e) => { if (e.PropertyName == nameof(Application.Resources)) AddWebEngine(app); };
            return new ResourceDictionary();
        }

        static void AddWebEngine(Application app)
        {
            if (app.Resources.ContainsKey(typeof(WebView).FullName))
                return;
            var webViews = new Style(typeof(WebView)) { ApplyToDerivedTypes = true };
            webViews.Behaviors.Add(new WebEngine());
            app.Resources.Add(webViews);
        }
    }

    /// <summary>
    /// The app's private files, kept in the "app-store" folder of MOBILE_DATA_DIR.
    /// </summary>
    class StandInFileStore : IIsolatedStorageFile
    {
        static string Full(string path)
        {
            return Path.Combine(StandInSettings.DataDirectory(), "app-store", path);
        }

        public Task CreateDirectoryAsync(string path)
        {
            Directory.CreateDirectory(Full(path));
            return Task.CompletedTask;
        }

        public Task<bool> GetDirectoryExistsAsync(string path)
        {
            return Task.FromResult(Directory.Exists(Full(path)));
        }

        public Task<bool> GetFileExistsAsync(string path)
        {
            return Task.FromResult(File.Exists(Full(path)));
        }

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path)
        {
            return Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));
        }

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access)
        {
            return OpenFileAsync(path, mode, access, FileShare.Read);
        }

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Full(path)));
            return Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
        }
    }
}
