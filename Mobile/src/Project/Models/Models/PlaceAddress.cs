namespace Project.Models.Models
{
    /// <summary>
    /// Postal address of a place.
    /// </summary>
    public class PlaceAddress
    {
        public string Street { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
    }
}
