namespace Mobile.Events
{
    /// <summary>
    /// Keeps the login/logout event objects handed to it.
    /// </summary>
    public interface IEventAggregator
    {
        void Subscribe(OnLoginLogoutEvent handler);
    }
}
