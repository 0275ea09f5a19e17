using Xamarin.Forms;

namespace Syncfusion.XForms.Cards
{
    /// <summary>
    /// One property animation: the property to animate and the value it ends at.
    /// </summary>
    internal class AnimationArgs
    {
        internal BindableProperty Property { get; set; }

        internal double EndValue { get; set; }
    }
}
