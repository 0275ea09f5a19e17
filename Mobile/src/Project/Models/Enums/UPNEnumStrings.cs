namespace Project.Models.Enums
{
    /// <summary>
    /// The kinds of UPN that can be generated from a user's UPN.
    /// </summary>
    public enum UPNEnumStrings
    {
        Accounts
    }
}
