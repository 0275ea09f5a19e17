[assembly: Xamarin.Forms.Dependency(typeof(Mobile.Dependencies.ToastService))]
namespace Mobile.Dependencies
{
    /// <summary>
    /// IToast over the platform's toast (here the platform stand-in's).
    /// </summary>
    public class ToastService : IToast
    {
        public void ShowMessage(string message, int position, bool isLongDuration)
        {
            Stubs.PlatformStandIn.Toast(message, position, isLongDuration);
        }
    }
}
