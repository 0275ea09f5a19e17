using System;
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
            throw new NotImplementedException("Change password and forgot password");
        }
    }
}
