/*
 * Contract for the login/logout event and the app-resume hook.
 */
using Mobile.Services.Account;

namespace Mobile.Events
{
    public interface IEvents
    {
        OnLoginLogoutEvent onLoginLogoutEvent { get; set; }
        void ResumeApp(EventStartup startup);
    }
}
