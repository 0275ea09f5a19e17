/*
 * A BoxView subclass with an empty constructor and no added members.
 */
using Xamarin.Forms;

namespace Syncfusion.XForms.Cards
{
    internal class SfBoxView : BoxView
    {
        public SfBoxView()
        {
        }
    }
}
