namespace Project.Models.Enums
{
    /// <summary>
    /// The kinds of linked account. The code spells some kinds in three ways (EMail/EMAIL,
    /// FACEBOOK/Facebook, ...); every spelling it uses is a member.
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
