namespace Mobile.Dependencies
{
    /// <summary>
    /// The device's connection to the internet.
    /// </summary>
    public interface IConnectivity
    {
        bool HasInternetConnection { get; }

        /// <summary>
        /// Starts listening for connection changes.
        /// </summary>
        void GetConnectionListener();
    }
}
