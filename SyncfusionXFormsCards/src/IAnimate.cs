/*
 * A contract for animating over a duration with any number of AnimationArgs.
 */
using Xamarin.Forms;

namespace Syncfusion.XForms.Cards
{
    internal interface IAnimate
    {
        void AnimateTo(double duration, params AnimationArgs[] animationArgs);
    }
}
