namespace Project.Models.Models.DeviceModels
{
    /// <summary>
    /// Device details sent with a social sign-in. Kept out of Project.Models.Models so that
    /// Xamarin.Essentials.DeviceInfo stays unambiguous where both namespaces are imported.
    /// </summary>
    public class DeviceInfo
    {
    }
}
