using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Mobile.Services;
using Project.Models.API;
using Project.Models.API.User;
using Project.Models.Enums;
using Project.Models.Models;
using Project.Models.Models.UserModels;
using RestSharp;

namespace Mobile.API
{
    public partial class User
    {
        // A client on the backend base URL setting, read at each call.
        IRestClient Client() => ApplicationSettings.Client();

        /// <summary>
        /// Api login request
        /// </summary>
        /// <param name="registration">User registration details</param>
        public async Task<ReturnValue<MobileAuthUserModel>> Login(UserRegistrationDto registration)
        {
            // Every failure path, whether a non-success status or any thrown exception, returns
            // null, so callers cannot tell a network error from a rejected login.
            try
            {
                var request = new RestRequest("api/User/Login", Method.POST, DataFormat.Json);
                request.AddJsonBody(registration);

                var result = await Client().ExecuteAsync(request);

                if (result.IsSuccessful)
                {
                    // Only a successful status is deserialized; the server's own result flags are
                    // inside the returned value.
                    return result.As<ReturnValue<MobileAuthUserModel>>();
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Api method to check user unique id
        /// </summary>
        public async Task<ReturnValue<UserModel>> CheckUserLogin(int id)
        {
            try
            {
                // The id is placed in the path, so no body is sent with this request.
                var request = new RestRequest($"api/User/{id}/CheckUserLogin");

                var result = await Client().ExecuteAsync(request);

                if (result.IsSuccessful)
                {
                    return result.As<ReturnValue<UserModel>>();
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// API method to Get user by guid
        /// </summary>
        public async Task<ReturnValue<UserModel>> GetUserByGuid(string guid)
        {
            try
            {
                // The guid goes into the path as given; a value holding a slash or other reserved
                // characters changes the route.
                var request = new RestRequest($"api/User/{guid}/GetUserByGuid");
                var result = await Client().ExecuteAsync(request);

                if (result.IsSuccessful)
                {
                    return result.As<ReturnValue<UserModel>>();
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Api method to add a new user
        /// </summary>
        /// <param name="det">User detail</param>
        public async Task<ReturnValue> AddUser(UserDetailDto det)
        {
            try
            {
                var request = new RestRequest($"api/User/AddUser", Method.POST, DataFormat.Json);
                request.AddJsonBody(det);
                var result = await Client().ExecuteAsync(request);

                if (result.IsSuccessful)
                {
                    return result.As<ReturnValue>();
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Api method to update user picture
        /// </summary>
        /// <param name="_mediaFile">File picture</param>
        public async Task<ReturnValue> UpdateUserPicture(int userId, Plugin.Media.Abstractions.MediaFile _mediaFile)
        {
            try
            {
                // A null media file skips the request entirely and returns null, the same as a
                // failed upload.
                if (_mediaFile != null)
                {
                    // The stream is read later, when RestSharp writes the multipart body, so it
                    // stays open until ExecuteAsync finishes and is closed with this block.
                    using Stream stream = _mediaFile.GetStream();

                    var request = new RestRequest("api/User/{userId}/UpdateUserPicture", Method.POST);
                    // Forces a multipart body even if the request carries only the file.
                    request.AlwaysMultipartFormData = true;
                    request.AddUrlSegment("userId", userId);
                    // The length is taken from the stream up front; the stream must support
                    // Length, or this throws and the method returns null.
                    request.AddFile("file", s => stream.CopyTo(s), _mediaFile.Path, stream.Length);

                    var result = await Client().ExecuteAsync(request);

                    if (result.IsSuccessful)
                    {
                        return result.As<ReturnValue>();
                    }
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    public partial class UserLinkedAccounts
    {
        // A client on the backend base URL setting, read at each call.
        IRestClient Client() => ApplicationSettings.Client();

        /// <summary>
        /// Api method to add a user linked account
        /// </summary>
        public async Task<ReturnValue<AddLinkedAccountResponse>> AddLinkedAccount(UserLinkedAccountDto data)
        {
            try
            {
                // The body goes out as JSON; on success the server's response object carries the
                // added link's details.
                var request = new RestRequest($"api/User/AddLinkedAccount", Method.POST, DataFormat.Json);
                request.AddJsonBody(data);

                var result = await Client().ExecuteAsync(request);

                if (result.IsSuccessful)
                {
                    return result.As<ReturnValue<AddLinkedAccountResponse>>();
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Api method to update a user linked account
        /// </summary>
        public async Task<ReturnValue> UpdateLinkedAccount(UserLinkedAccountDto data)
        {
            try
            {
                var request = new RestRequest($"api/User/UpdateLinkedAccount", Method.POST, DataFormat.Json);
                request.AddJsonBody(data);

                var result = await Client().ExecuteAsync(request);

                if (result.IsSuccessful)
                {
                    return result.As<ReturnValue>();
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Api method to get linked accounts by userid
        /// </summary>
        public async Task<ReturnValue<List<UserLinkedAccountDto>>> GetUserLinkedAccounts(int userId)
        {
            try
            {
                // A null return means the request failed, not that the user has no linked
                // accounts.
                var request = new RestRequest($"api/User/{userId}/GetUserLinkedAccounts");

                var result = await Client().ExecuteAsync(request);

                if (result.IsSuccessful)
                {
                    return result.As<ReturnValue<List<UserLinkedAccountDto>>>();
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Api method to delete a user linked account
        /// </summary>
        public async Task<ReturnValue> DeleteLinkedAccount(string linkId, UserLinkedAccountTypeEnums type)
        {
            try
            {
                // The enum is formatted by name into the path, so renaming a member changes the
                // route.
                var request = new RestRequest($"api/User/{linkId}/{type}/DeleteLinkedAccount");

                var result = await Client().ExecuteAsync(request);

                if (result.IsSuccessful)
                {
                    return result.As<ReturnValue>();
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

    }

    public partial class UserPlaceVisit
    {
        // A client on the backend base URL setting, read at each call.
        IRestClient Client() => ApplicationSettings.Client();

        /// <summary>
        /// Api method to add a user place visit
        /// </summary>
        public async Task<ReturnValue> AddUserPlaceVisit(string placeGuid)
        {
            try
            {
                // The place guid comes from a scanned QR code and is placed into the path
                // unchanged.
                var request = new RestRequest($"api/User/{placeGuid}/AddUserVisit");

                var result = await Client().ExecuteAsync(request);

                if (result.IsSuccessful)
                {
                    return result.As<ReturnValue>();
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

}
