namespace Project.Models.Misc
{
    public static class UPNFeature
    {
        /// <summary>
        /// A code from the QR scanner: a guid such as 0f8fad5b-d9cb-469f-a165-70867728950e.
        /// </summary>
        public const string SCANNER_REGEX_PATTERN = @"^[0-9A-Fa-f]{8}-[0-9A-Fa-f]{4}-[0-9A-Fa-f]{4}-[0-9A-Fa-f]{4}-[0-9A-Fa-f]{12}$";
    }
}
