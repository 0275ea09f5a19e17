// Stand-in for Syncfusion.XForms.Border.SfBorder (vendor control, not served by any registry):
// a ContentView that holds the border values a card sets; nothing is drawn here.
using Xamarin.Forms;

namespace Syncfusion.XForms.Border
{
    public class SfBorder : ContentView
    {
        public double HighlightedBorderWidth { get; set; }
        public double BorderWidth { get; set; }
        public Color BorderColor { get; set; }
        public bool HasShadow { get; set; }
        public Color ShadowColor { get; set; }
        public Thickness CornerRadius { get; set; }
    }
}
