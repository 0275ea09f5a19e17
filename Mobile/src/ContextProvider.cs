namespace Mobile
{
    public static class ContextProvider
    {
        /// <summary>
        /// The country whose numbers registration takes (CommonHelper.CountryMobileRegex.EG).
        /// </summary>
        public static string countryCode => "EG";
    }
}
