namespace Project.Models.Enums_
{
    /// <summary>
    /// A user's gender; the registration sends 1 for male and 2 otherwise.
    /// </summary>
    public enum Gender
    {
        Male = 1,
        Female = 2
    }
}
