namespace Project.Models.Enums
{
    /// <summary>
    /// The category of an explore item.
    /// </summary>
    public enum CategoryTypeEnum
    {
    }
}
