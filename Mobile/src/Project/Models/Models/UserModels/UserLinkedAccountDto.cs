/*
 * Holds one linked account of a user in the shape the backend lists it, since
 * ResponseModelLinkedAccount derives from it unchanged.
 */
using Project.Models.Enums;

namespace Project.Models.Models.UserModels
{
    /// <summary>
    /// One linked account (e-mail, mobile, Facebook, Google, Apple...) of a user.
    /// </summary>
    public class UserLinkedAccountDto
    {
        public int UserId { get; set; }
        public string site { get; set; }
        /// <summary>
        /// account_id and AccountType together name the account that User.RemoveLinkedAccountAsync
        /// deletes on the server.
        /// </summary>
        public string account_id { get; set; }
        public string LinkNameOrEmail { get; set; }
        public bool? IsVerified { get; set; }
        public UserLinkedAccountTypeEnums AccountType { get; set; }
        public string LinkValue { get; set; }
        public string Status { get; set; }
        public string ApprovalStatus { get; set; }
        public string NewPassword { get; set; }
        public string SomeText { get; set; }
    }
}
