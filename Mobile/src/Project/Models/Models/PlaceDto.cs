namespace Project.Models.Models
{
    /// <summary>
    /// A place a user can check in to.
    /// </summary>
    public class PlaceDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public PlaceAddress Address { get; set; }
    }
}
