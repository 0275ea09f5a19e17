namespace Mobile.Resource
{
    /// <summary>
    /// Texts the registration screens show.
    /// </summary>
    public static class Commons
    {
        /// <summary>
        /// Title of the country and city choice popups.
        /// </summary>
        public static string Customized_Country_Lang => "Country";

        /// <summary>
        /// The gender text that stands for male.
        /// </summary>
        public static string Customized_Male_Lang => "Male";
    }
}
