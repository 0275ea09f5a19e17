// Stand-in for Xamarin.Essentials.FileSystem (the app's private folder on the phone): the folder
// MOBILE_DATA_DIR names.
namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        public static string AppDataDirectory => Stubs.StandInSettings.DataDirectory();
    }
}
