using Xamarin.Forms;

namespace Mobile.Controls
{
    /// <summary>
    /// An entry drawn without its border.
    /// </summary>
    public class BorderlessEntry : Entry
    {
    }
}
