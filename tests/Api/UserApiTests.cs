/*
 * Exercises the mobile client's User, UserLinkedAccounts and UserPlaceVisit API wrappers end to
 * end against an in-process Host. The Host's Store both seeds records and exposes what each
 * request changed. Each test opens its own Host so state does not carry between tests, calls the
 * client synchronously through .Result, and checks both the returned status or value and the
 * Store. A Status above zero means success, while zero or a non-200 code means refusal. The last
 * test shows that bad input or a disposed Host gives a null result that reaches the test without
 * an exception.
 */
using System.IO;
using System.Linq;
using Backend;
using Mobile.API;
using Plugin.Media.Abstractions;
using Project.Models.Enums;
using Project.Models.Models.UserModels;
using User = Mobile.API.User;
using Tests.Support;
using Xunit;

namespace Tests.Api
{
    /// <summary>
    /// API/User.cs against the backend stand-in.
    /// </summary>
    public class UserApiTests
    {
        [Fact]
        public void An_added_user_logs_in_with_the_right_password_only()
        {
            using var host = new Host();
            var user = new User();

            var added = user.AddUser(new UserDetailDto { FirstName = "Ana", Email = "ana@example.org", Password = "s3cret" }).Result;
            // The second AddUser reuses the email with a different password; its Status of 0 shows
            // a duplicate email is refused.
            var again = user.AddUser(new UserDetailDto { Email = "ana@example.org", Password = "other" }).Result;
            var login = user.Login(new UserRegistrationDto { Username = "ana@example.org", Password = "s3cret" }).Result;
            var wrong = user.Login(new UserRegistrationDto { Username = "ana@example.org", Password = "wrong" }).Result;

            Assert.True(added.Status > 0);
            Assert.Equal(0, again.Status);
            Assert.Equal(200, login.StatusCode);
            // The Status returned by AddUser is the new user's id, since it must equal the UserId
            // the login reports.
            Assert.Equal(added.Status, login.Value.UserId);
            Assert.NotEqual(200, wrong.StatusCode);
            Assert.Null(wrong.Value);
        }

        [Fact]
        public void CheckUserLogin_and_GetUserByGuid_return_the_user()
        {
            using var host = new Host();
            // Seeding straight into the Store skips the API, so only the two read paths are under
            // test.
            var stored = host.Store.AddUser(new StoredUser { FirstName = "Ana", LastName = "Cruz", MobileNumber = "0917", PicturePath = "/p.png" });

            var byId = new User().CheckUserLogin(stored.UserId).Result.Value;
            var byGuid = new User().GetUserByGuid(stored.Guid).Result.Value;

            // Both lookups must map the stored fields the same way, for example MobileNumber to
            // Mobile and PicturePath to ProfilePicturePath.
            foreach (var model in new[] { byId, byGuid })
            {
                Assert.Equal(stored.UserId, model.Id);
                Assert.Equal("Cruz", model.LastName);
                Assert.Equal("0917", model.Mobile);
                Assert.Equal("/p.png", model.ProfilePicturePath);
            }
            // An unknown guid gives a response whose Value is null, not a null response.
            Assert.Null(new User().GetUserByGuid("unknown").Result.Value);
        }

        [Fact]
        public void UpdateUserPicture_uploads_the_file_as_multipart_and_changes_the_path()
        {
            using var host = new Host();
            var stored = host.Store.AddUser(new StoredUser { PicturePath = "/old.png" });

            // WriteTemp puts four bytes in a temp file, and the Store must receive those same
            // bytes, so the upload carries the file contents unchanged.
            var result = new User().UpdateUserPicture(stored.UserId, new MediaFile(WriteTemp(1, 2, 3, 4))).Result;

            Assert.True(result.Status > 0);
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, stored.Picture);
            Assert.NotEqual("/old.png", stored.PicturePath);
        }

        [Fact]
        public void Linked_accounts_are_added_updated_listed_and_deleted_by_kind_name()
        {
            using var host = new Host();
            var stored = host.Store.AddUser(new StoredUser());
            var accounts = new UserLinkedAccounts();
            // The account_id and the enum kind together identify the link, and they are all
            // DeleteLinkedAccount is given later.
            var link = new UserLinkedAccountDto { UserId = stored.UserId, account_id = "fb-1", AccountType = UserLinkedAccountTypeEnums.FACEBOOK, LinkNameOrEmail = "Ana" };

            var added = accounts.AddLinkedAccount(link).Result;
            // Renaming the same dto before UpdateLinkedAccount lets Assert.Single confirm the
            // update replaced the link instead of adding a second one.
            link.LinkNameOrEmail = "Ana Cruz";
            var updated = accounts.UpdateLinkedAccount(link).Result;
            var listed = accounts.GetUserLinkedAccounts(stored.UserId).Result.Value;
            var deleted = accounts.DeleteLinkedAccount("fb-1", UserLinkedAccountTypeEnums.FACEBOOK).Result;

            Assert.True(added.Value.IsSuccess);
            Assert.Equal("fb-1", added.Value.linkedAccount.account_id);
            Assert.Equal(UserLinkedAccountTypeEnums.FACEBOOK, added.Value.linkedAccount.AccountType);
            Assert.True(updated.Status > 0);
            Assert.Equal("Ana Cruz", Assert.Single(listed).LinkNameOrEmail);
            Assert.True(deleted.Status > 0);
            // The delete goes out as a GET with the id and kind name in the path; fb-1 and
            // FACEBOOK give GET /api/User/fb-1/FACEBOOK/DeleteLinkedAccount.
            Assert.Contains("GET /api/User/fb-1/FACEBOOK/DeleteLinkedAccount", host.Store.Requests);
            Assert.Empty(stored.LinkedAccounts);
            // A user id one past the stored one matches no user, so adding a link for it reports
            // IsSuccess false.
            Assert.False(accounts.AddLinkedAccount(new UserLinkedAccountDto { UserId = stored.UserId + 1 }).Result.Value.IsSuccess);
        }

        [Fact]
        public void AddUserPlaceVisit_records_a_visit_for_the_place()
        {
            using var host = new Host();

            var result = new UserPlaceVisit().AddUserPlaceVisit("place-7").Result;

            Assert.True(result.Status > 0);
            Assert.Equal(new[] { "place-7" }, host.Store.PlaceVisits.ToArray());
        }

        [Fact]
        public void An_error_status_or_a_server_down_gives_null()
        {
            // The Host is not in a using statement because it is disposed partway through to take
            // the server away.
            var host = new Host();
            var stored = host.Store.AddUser(new StoredUser());
            var missing = Path.Combine(Path.GetTempPath(), "none-" + System.Guid.NewGuid().ToString("N") + ".png");

            // There are three failure inputs: an id with no user, a path with no file, and a null
            // MediaFile; each gives a null result.
            Assert.Null(new User().UpdateUserPicture(stored.UserId + 1, new MediaFile(WriteTemp(9))).Result);
            Assert.Null(new User().UpdateUserPicture(stored.UserId, new MediaFile(missing)).Result);
            Assert.Null(new User().UpdateUserPicture(stored.UserId, null).Result);
            // After Dispose, calls that worked before return null, so an unreachable server also
            // yields null.
            host.Dispose();
            Assert.Null(new User().CheckUserLogin(stored.UserId).Result);
            Assert.Null(new UserLinkedAccounts().GetUserLinkedAccounts(stored.UserId).Result);
        }

        private static string WriteTemp(params byte[] bytes)
        {
            // A fresh guid in the name keeps repeated or parallel tests from sharing a file.
            var file = Path.Combine(Path.GetTempPath(), "picture-" + System.Guid.NewGuid().ToString("N") + ".png");
            File.WriteAllBytes(file, bytes);
            return file;
        }
    }
}
