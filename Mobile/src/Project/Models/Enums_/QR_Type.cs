namespace Project.Models.Enums_
{
    /// <summary>
    /// The kind of code a QR image shows.
    /// </summary>
    public enum QR_Type
    {
    }
}
