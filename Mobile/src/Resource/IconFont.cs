namespace Mobile.Resource
{
    /// <summary>
    /// Glyphs of the icon font.
    /// </summary>
    public static class IconFont
    {
        /// <summary>
        /// The "phone-alt" glyph of Font Awesome 5.
        /// </summary>
        public static string PhoneAlt => "\uf879";
    }
}
