namespace Mobile.Services.Account
{
    /// <summary>
    /// What EventsInitializer.Init hands to the app's ResumeApp at start.
    /// </summary>
    public class EventStartup
    {
    }
}
