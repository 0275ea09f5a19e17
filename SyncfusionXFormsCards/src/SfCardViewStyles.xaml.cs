/*
 * Code-behind that builds a resource dictionary from its paired XAML file.
 */
using Xamarin.Forms;
using System.Runtime.CompilerServices;
using Xamarin.Forms.Xaml;

namespace Syncfusion.XForms.Cards
{
	[XamlFilePath("Themes\\SfCardViewStyles.xaml")]
    public partial class SfCardViewStyles : ResourceDictionary
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SfCardViewStyles ()
		{
			// Loads the XAML's entries into this dictionary.
			InitializeComponent ();
		}
	}
}
