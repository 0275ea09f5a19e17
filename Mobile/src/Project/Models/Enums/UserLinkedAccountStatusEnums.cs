namespace Project.Models.Enums
{
    /// <summary>
    /// The status of a linked account.
    /// </summary>
    public enum UserLinkedAccountStatusEnums
    {
        InActive
    }

    /// <summary>
    /// The approval status of a linked account.
    /// </summary>
    public enum UserLinkedAccountApprovalStatusEnums
    {
        Pending
    }
}
