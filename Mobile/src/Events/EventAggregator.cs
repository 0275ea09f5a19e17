using System.Collections.Generic;

[assembly: Xamarin.Forms.Dependency(typeof(Mobile.Events.EventAggregator))]
namespace Mobile.Events
{
    /// <summary>
    /// IEventAggregator holding its subscribers in a list; subscribing twice keeps both.
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
        readonly List<OnLoginLogoutEvent> subscribers = new List<OnLoginLogoutEvent>();

        public void Subscribe(OnLoginLogoutEvent handler)
        {
            subscribers.Add(handler);
        }
    }
}
