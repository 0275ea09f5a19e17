using System;

namespace Project.Models.Enums
{
    public static class EnumExtensions
    {
        /// <summary>
        /// The name of the kind: the session user's property for it and the linked account's site.
        /// </summary>
        public static string GetProp(this UserLinkedAccountTypeEnums type)
        {
            return type.ToString();
        }

        /// <summary>
        /// The kind named exactly by accountType (the name GetProp and ToString give).
        /// </summary>
        public static UserLinkedAccountTypeEnums ToAccountType(this string accountType)
        {
            return Enum.Parse<UserLinkedAccountTypeEnums>(accountType);
        }
    }
}
