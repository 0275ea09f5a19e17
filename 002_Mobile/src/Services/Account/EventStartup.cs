namespace Mobile.Services.Account
{
    /// <summary>
    /// What the app resumes with at start: the persisted login (EventsInitializer.Init).
    /// </summary>
    public class EventStartup
    {
    }
}
