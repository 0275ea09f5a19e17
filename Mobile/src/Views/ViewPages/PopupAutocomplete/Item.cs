/*
 * Holds one autocomplete entry: a Name kept in a private field with a plain getter and setter.
 */
namespace Mobile.Views.ViewPages.PopupAutocomplete
{
    public class Item
    {
        #region Public Properties

        public string Name { get => name; set => name = value; }

        #endregion

        public Item()
        {
        }

        private string name;
    }
}
