/*
 * Keeps the IEvents it was given and, when Init is called, passes a new EventStartup to its
 * ResumeApp.
 */
using Mobile.Services.Account;
using Newtonsoft.Json;

namespace Mobile.Events
{
    public class EventsInitializer
    {

        IEvents app;

        public EventsInitializer(IEvents app)
        {
            this.app = app;
        }

        public void Init()
        {
            //load the persisted login
            app.ResumeApp(new EventStartup());
        }

    }


}
