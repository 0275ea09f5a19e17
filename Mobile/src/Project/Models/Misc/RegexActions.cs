namespace Project.Models.Misc
{
    /// <summary>
    /// Patterns of what a user can sign in or link with.
    /// </summary>
    public static class RegexActions
    {
        /// <summary>An e-mail address: name@domain.tld, no spaces.</summary>
        public const string EMAIL = @"^[^@\s]+@[^@\s]+\.[^@\s]+$";

        /// <summary>Digits only (a mobile number).</summary>
        public const string NUMERIC = @"^[0-9]+$";

        /// <summary>A UPN (user code): letters and digits only.</summary>
        public const string UPN = @"^[A-Za-z0-9]+$";
    }
}
