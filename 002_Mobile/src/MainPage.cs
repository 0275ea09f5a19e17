using Xamarin.Forms;

namespace Mobile
{
    /// <summary>
    /// The page the application currently shows.
    /// </summary>
    public static class MainPage
    {
        public static Page Current
        {
            get => Application.Current.MainPage;
            set => Application.Current.MainPage = value;
        }
    }
}
