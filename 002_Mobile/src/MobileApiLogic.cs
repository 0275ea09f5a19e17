using System;
using System.Threading.Tasks;
using Project.Models.Enums;
using Project.Models.Models;

namespace Mobile
{
    public static class MobileApiLogic
    {
        /// <summary>
        /// Registers a new user on the backend.
        /// </summary>
        public static Task<RegisterResult> registerUser(string username, string password, string phone, string smsCode, string fullName, int age, UserLinkedAccountTypeEnums? registeredBy)
        {
            throw new NotImplementedException("Registration");
        }
    }
}
