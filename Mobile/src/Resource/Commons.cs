namespace Mobile.Resource
{
    /// <summary>
    /// Texts the registration screens show.
    /// </summary>
    public static class Commons
    {
        /// <summary>
        /// Title of the country choice popup.
        /// </summary>
        public static string Customized_Country_Lang => "Country";

        /// <summary>
        /// Title of the city choice popup.
        /// </summary>
        public static string Customized_City_Lang => "Town/City";

        /// <summary>
        /// The gender text that stands for male.
        /// </summary>
        public static string Customized_Male_Lang => "Male";
    }
}
