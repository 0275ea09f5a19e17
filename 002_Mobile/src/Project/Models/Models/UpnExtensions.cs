using System;
using Project.Models.Enums;

namespace Project.Models.Models
{
    public static class UpnExtensions
    {
        /// <summary>
        /// The UPN of the given kind generated from this UPN.
        /// </summary>
        public static UpnModel GeneratUPN(this UpnModel upn, UPNEnumStrings kind)
        {
            throw new NotImplementedException("Change password and forgot password");
        }

        /// <summary>
        /// The UPN of the given kind generated from this UPN string.
        /// </summary>
        public static UpnModel GeneratUPN(this string upn, UPNEnumStrings kind)
        {
            throw new NotImplementedException("Change password and forgot password");
        }
    }
}
