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
            return upn.UserCode.GeneratUPN(kind);
        }

        /// <summary>
        /// The UPN of the given kind generated from this UPN string: "usercode@kind".
        /// </summary>
        public static UpnModel GeneratUPN(this string upn, UPNEnumStrings kind)
        {
            string userCode = upn.Split('@')[0];
            return new UpnModel { Value = userCode + "@" + kind.ToString().ToLowerInvariant(), UserCode = userCode };
        }
    }
}
