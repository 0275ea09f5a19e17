// Stand-in for Plugin.LatestVersion (the app's page in the phone's app store): opening the store
// prints what it opened.
using System.Threading.Tasks;
using Plugin.LatestVersion.Abstractions;
using Stubs;

namespace Plugin.LatestVersion.Abstractions
{
    public interface ILatestVersion
    {
        Task OpenAppInStore();
    }
}

namespace Plugin.LatestVersion
{
    public static class CrossLatestVersion
    {
        public static ILatestVersion Current { get; } = new StandInLatestVersion();
    }

    class StandInLatestVersion : ILatestVersion
    {
        public Task OpenAppInStore()
        {
            PlatformStandIn.Show("open", "app store");
            return Task.CompletedTask;
        }
    }
}
