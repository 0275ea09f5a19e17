namespace Mobile.ViewModels
{
    /// <summary>
    /// The app's colour theme.
    /// </summary>
    public class AppThemeViewModel : BaseViewModel
    {
        /// <summary>
        /// Puts the theme's colours back to their defaults before a screen changes them. The app's
        /// theme (Themes/LightTheme.xaml) defines no colours, so there is nothing to put back.
        /// </summary>
        public void DefaultColorsForChange()
        {
        }
    }
}
