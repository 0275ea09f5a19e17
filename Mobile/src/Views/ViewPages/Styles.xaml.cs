/*
 * Loads a resource dictionary's contents from its XAML file, which the XamlCompilation attribute
 * compiles at build time.
 */
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace Mobile.Views.ViewPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Styles : ResourceDictionary
    {
        #region Constructor

        public Styles()
        {
            InitializeComponent();
        }
        #endregion
    }
}
