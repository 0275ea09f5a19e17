namespace Project.Models.Misc
{
    public static class UserAccountFeature
    {
        /// <summary>
        /// A password: at least 8 characters, no spaces.
        /// </summary>
        public const string REGEX_PASSWORD = @"^\S{8,}$";
    }
}
