using System.Threading.Tasks;

namespace Project.Models.Models.LoginModels
{
    public class UserLoginProcess
    {
        /// <summary>
        /// Changes or updates the password as the request's Action says.
        /// </summary>
        public Task<ProcessResult> UpdatePassword(RequestDetails request)
        {
            return ProcessResult.PostAsync("api/Account/UpdatePassword", request);
        }
    }
}
