// Stand-in for Syncfusion.XForms.Themes.IParentThemeElement (vendor theming contract): the card
// implements it and the code calls none of its members.
namespace Syncfusion.XForms.Themes
{
    public interface IParentThemeElement
    {
    }
}
