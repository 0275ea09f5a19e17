namespace Mobile.Resource
{
    /// <summary>
    /// Names of the app's image files.
    /// </summary>
    public static class ImagePath
    {
        public static string LOGO => "logo1.png";
    }
}
