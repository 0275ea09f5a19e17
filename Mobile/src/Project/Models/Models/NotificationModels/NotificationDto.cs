/*
 * Builds a forgot-password verification request and posts it to the backend, whose answer comes
 * back as a ProcessResult.
 */
using System.Threading.Tasks;

namespace Project.Models.Models.NotificationModels
{
    /// <summary>
    /// A verification notification request (forgot password).
    /// </summary>
    public class NotificationDto
    {
        public bool IsForgotVerification { get; set; }
        public string ReferenceID { get; set; }
        public string UPN { get; set; }
        public bool IsUseEmail { get; set; }
        public string _HUserCode { get; set; }
    }

    public class NotificationProcess
    {
        /// <summary>
        /// Sends the forgot-password verification.
        /// </summary>
        public Task<ProcessResult> ForgotPassword(NotificationDto verification)
        {
            // PostAsync catches its own failures: an exception, or a reply with no content,
            // returns a ProcessResult titled Error with IsSuccess false.
            return ProcessResult.PostAsync("api/Account/ForgotPassword", verification);
        }
    }
}
