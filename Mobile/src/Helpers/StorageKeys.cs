namespace Mobile.Helpers
{
    /// <summary>
    /// Keys of the secure storage and push topics.
    /// </summary>
    public static class StorageKeys
    {
        public const string User = "User";
        public const string TopicFreedomWall = "FreedomWall";
    }
}
