namespace Project.Models.Enums
{
    /// <summary>
    /// The kinds of linked account. Some kinds have two spellings (EMail/EMAIL, FACEBOOK/Facebook,
    /// ...), each a member.
    /// </summary>
    public enum UserLinkedAccountTypeEnums
    {
        EMail,
        Phone,
        EMAIL,
        FACEBOOK,
        GOOGLE,
        ANDROID,
        IPHONEIDFA,
        APPLE,
        Facebook,
        Google,
        Apple
    }
}
