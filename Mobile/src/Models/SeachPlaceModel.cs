/*
 * Holds one place search result (id, image path, name, address, place type) in write-only
 * properties that set plain fields with no change notification. Preserve keeps every member from
 * being stripped by the linker.
 */
using Xamarin.Forms.Internals;

namespace Mobile.Models
{
    [Preserve(AllMembers = true)]
    public class SeachPlaceModel
    {

        #region Private Property
        private int _id;
        private string _imagePath;
        private string _name;
        private string _address;
        private string _placeType;
        #endregion

        #region Public Property
        public int Id { set { _id = value; } }
        public string ImagePath { set { _imagePath = value; } }
        public string Name { set { _name = value; } }
        public string Address { set { _address = value; } }
        public string PlaceType { set { _placeType = value; } }
        #endregion

    }
}
