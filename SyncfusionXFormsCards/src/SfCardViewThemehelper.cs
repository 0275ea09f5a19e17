using Xamarin.Forms;

namespace Syncfusion.XForms.Cards
{
    /// <summary>
    /// Initial values of the card's bindable properties. Background and corner radius differ from
    /// the constructor's White and 1, so that its assignments run the handlers that reach the border.
    /// </summary>
    internal static class SfCardViewThemehelper
    {
        internal static Color GetBackgroundColor() => Color.Transparent;

        internal static double GetBorderWidth() => 1d;

        internal static Color GetBorderColor() => Color.Black;

        internal static Thickness GetCornerRadius() => new Thickness(0);

        internal static Color GetIndicatorColor() => Color.Blue;
    }
}
