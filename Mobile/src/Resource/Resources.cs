namespace Mobile.Resource
{
    /// <summary>
    /// Field placeholders of the registration screens.
    /// </summary>
    public static class Resources
    {
        public static string Email => "Email";

        public static string Username => "Username";
    }
}
