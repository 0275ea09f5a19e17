/*
 * Drives the registration flow end to end against a Host fixture. Each test builds a fresh
 * Application through Open, which pushes RegistrationPage1 onto a NavigationPage rooted at a page
 * titled Login, and then works the page's view model through its properties and commands.
 * Assertions read back view model state, named layouts on the page, the modal and navigation
 * stacks, the entries recorded in PlatformStandIn.Shown, and the users and requests held by
 * host.Store. Filled prepares an email-mode view model with every field set, and the Register
 * tests then vary one condition at a time.
 */
using System.Linq;
using System.Threading.Tasks;
using Backend;
using Mobile.ViewModels.PageModels;
using Mobile.Views.Tasks.Roots;
using Mobile.Views.ViewPages.Registration;
using Rg.Plugins.Popup.Services;
using Stubs;
using Tests.Support;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace Tests.Registration
{
    /// <summary>
    /// Registration through RegistrationPage1 / RegistrationPage2 and the view model they bind.
    /// </summary>
    public class RegistrationTests
    {
        /// <summary>
        /// Assigns Application.Current before constructing RegistrationPage1, so anything that
        /// reads Application.Current while the page is built finds this app. The Login root page
        /// gives the Close test a page to return to, and PushAsync is waited on so the page is on
        /// the stack before any command runs.
        /// </summary>
        private static (RegistrationPage1 page, RegistrationPage1ViewModel vm) Open()
        {
            var app = new Application();
            Application.Current = app;
            var page = new RegistrationPage1();
            app.MainPage = new NavigationPage(new ContentPage { Title = "Login" });
            app.MainPage.Navigation.PushAsync(page).Wait();
            // The view model is taken from the page's BindingContext rather than created here, so
            // tests act on the same instance the page binds.
            return (page, (RegistrationPage1ViewModel)page.BindingContext);
        }

        [Fact]
        public void Fields_keep_their_rules()
        {
            using var host = new Host();
            var (_, vm) = Open();

            // A leading zero is dropped from the mobile number, so 01012345678 becomes 1012345678,
            // and a value without an email shape leaves Email empty.
            vm.MobileNumber = "01012345678";
            vm.Email = "not-an-email";
            Assert.Equal(("1012345678", ""), (vm.MobileNumber, vm.Email));
            vm.Email = "ana@example.com";
            // With IsUseEmail still false the username field is in mobile mode: numeric keyboard,
            // placeholder Username, and the 3-wide border on the mobile button.
            Assert.Equal((Keyboard.Numeric, "Username", 0, 3), (vm.UsernameKeyboard, vm.UsernamePlaceholder, vm.EmailButtonBorderWidth, vm.MobileButtonBorderWidth));
            // Turning email mode on sets MobileNumber to null but keeps the email accepted above;
            // turning it off below sets Email to null in the same way.
            vm.IsUseEmail = true;
            Assert.Equal((null, "ana@example.com"), (vm.MobileNumber, vm.Email));
            Assert.Equal((Keyboard.Email, "Email", 3, 0), (vm.UsernameKeyboard, vm.UsernamePlaceholder, vm.EmailButtonBorderWidth, vm.MobileButtonBorderWidth));
            vm.MobileNumber = "1012345678";
            vm.IsUseEmail = false;
            Assert.Equal(("1012345678", null), (vm.MobileNumber, vm.Email));
        }

        [Fact]
        public void UseEmail_and_UseMobile_show_their_part_and_clear_the_other_mode()
        {
            using var host = new Host();
            var (page, vm) = Open();

            // Both MobileNumber and Username are set so the assertion can show that UseEmail
            // clears each to an empty string, not to null as the IsUseEmail setter does.
            vm.MobileNumber = vm.Username = "1012345678";
            vm.UseEmailCommand.Execute(null);
            Assert.Equal((true, false, true, "", ""), (page.bottomBarTabItemLayout.IsVisible, page.buttomAndFormTabsLayout.IsVisible, vm.IsUseEmail, vm.MobileNumber, vm.Username));

            vm.Email = "ana@example.com";
            // UseMobile swaps the visibility of the two layouts back and clears Email to an empty
            // string.
            vm.UseMobileCommand.Execute(null);
            Assert.Equal((false, true, false, ""), (page.bottomBarTabItemLayout.IsVisible, page.buttomAndFormTabsLayout.IsVisible, vm.IsUseEmail, vm.Email));
        }

        /// <summary>
        /// Each gender string maps to its GenderEnum text: Male to 1, Female to 2.
        /// </summary>
        [Theory]
        [InlineData("Male", "1")]
        [InlineData("Female", "2")]
        public void NextPage_sets_the_gender_and_pushes_the_second_page_for_a_numeric_age_which_goes_back_or_closes(string gender, string genderEnum)
        {
            using var host = new Host();
            var (page, vm) = Open();
            var nav = Application.Current.MainPage.Navigation;
            vm.MobileNumber = "1012345678";
            vm.Gender = gender;
            vm.Age = "30";

            // With a ten-digit mobile number and an age that parses as a number, NextPage opens
            // RegistrationPage2 modally; the test then checks both of its exits.
            vm.NextPageCommand.Execute(null);

            Assert.Equal(genderEnum, vm.GenderEnum);
            Assert.True(Host.Until(() => nav.ModalStack.LastOrDefault() is RegistrationPage2));
            // Back removes the modal and leaves RegistrationPage1 on top with its mobile entry and
            // age intact; the entry is read as child 0 of buttomAndFormTabsLayout.
            Host.Press(vm.RootPage2, "Back");
            Assert.True(Host.Until(() => nav.ModalStack.Count == 0));
            Assert.Equal((page, "1012345678", "30"), (nav.NavigationStack.Last(), ((Entry)page.FindByName<StackLayout>("buttomAndFormTabsLayout").Children[0]).Text, vm.Age));

            // A second NextPage reopens the modal, and Close must both remove it and leave the
            // navigation stack at the page titled Login that Open placed underneath.
            vm.NextPageCommand.Execute(null);
            Assert.True(Host.Until(() => nav.ModalStack.Count == 1));
            Host.Press(vm.RootPage2, "Close");
            Assert.True(Host.Until(() => nav.ModalStack.Count == 0 && nav.NavigationStack.Last().Title == "Login"));
        }

        [Fact]
        public void NextPage_toasts_an_invalid_number_or_a_non_numeric_age()
        {
            using var host = new Host();
            var (_, vm) = Open();
            // A three-digit number fails the phone check, giving the Invalid Email or Phone toast
            // even though the age is valid.
            vm.MobileNumber = "123";
            vm.Age = "30";
            vm.NextPageCommand.Execute(null);
            Assert.True(Host.Saw("[toast] Invalid Email or Phone (position 2, long)"));

            vm.MobileNumber = "1012345678";
            // Both strings are refused as ages, each producing the same warning toast.
            foreach (var age in new[] { "thirty", "\u0663\u0660" })
            {
                // Shown is cleared before each age is tried, so each toast check starts from an
                // empty record.
                PlatformStandIn.Shown.Clear();
                vm.Age = age;
                vm.NextPageCommand.Execute(null);
                Assert.True(Host.Saw("[toast] Warning\nYou Must Enter Your age as Number (position 2, long)"));
            }
            // None of the refused attempts may have opened RegistrationPage2.
            Assert.Empty(Application.Current.MainPage.Navigation.ModalStack);
        }

        /// <summary>
        /// Expects exactly one popup, then makes the choice by setting SelectedItem on the single
        /// ListView inside the popup's StackLayout content.
        /// </summary>
        private static void Choose(string item)
        {
            Assert.True(Host.Until(() => PopupNavigation.Instance.PopupStack.Count == 1));
            ((StackLayout)PopupNavigation.Instance.PopupStack[0].Content).Children.OfType<ListView>().Single().SelectedItem = item;
        }

        [Fact]
        public void Country_and_city_come_from_the_backends_lists_through_the_search_popup()
        {
            using var host = new Host();
            var (page, _) = Open();
            // The first two buttons in the page's descendant tree are the country and city
            // pickers, which show their placeholder text until a choice is made.
            string[] Shown() => page.Descendants().OfType<Button>().Take(2).Select(b => b.Text).ToArray();
            Assert.Equal(new[] { "Country", "Town/City" }, Shown());

            Host.Press(page, "Country");
            Choose("South Korea");
            Host.Press(page, "Town/City");
            Choose("Quezon City");
            // After a choice each button shows the name with spaces replaced by underscores, so
            // South Korea becomes South_Korea.
            Assert.Equal(new[] { "South_Korea", "Quezon_City" }, Shown());
            // The city list for the chosen country is kept in SecureStorage under the underscored
            // country name plus _cities, as one comma-joined string, and no popup remains open
            // afterwards.
            Assert.Equal("Baguio,Cebu City,Davao City,Makati,Manila,Quezon City", SecureStorage.GetAsync("South_Korea_cities").Result);
            Assert.Empty(PopupNavigation.Instance.PopupStack);
        }

        /// <summary>
        /// Switches to email mode first, because that step clears MobileNumber and Username; Email
        /// and Username are set only afterwards so they survive. AreButtonsEnabled is forced on
        /// since Register sends nothing without it.
        /// </summary>
        private static RegistrationPage1ViewModel Filled()
        {
            var (_, vm) = Open();
            vm.UseEmailCommand.Execute(null);
            vm.Email = vm.Username = "ana@example.com";
            vm.FullName = "Ana Cruz";
            vm.Age = "30";
            vm.Password = vm.ConfirmPassword = "secret-1";
            vm.AreButtonsEnabled = true;
            return vm;
        }

        [Fact]
        public void Register_creates_the_user_who_can_then_sign_in_and_opens_the_tasks_page()
        {
            using var host = new Host();
            var vm = Filled();
            // The SMS code is typed straight into RootPage2's codeEntry without opening the modal;
            // Register is expected to copy it into SmsCode.
            vm.RootPage2.FindByName<Entry>("codeEntry").Text = "4321";

            vm.RegisterCommand.Execute(null);

            Assert.True(Host.Until(() => (Application.Current.MainPage as NavigationPage)?.CurrentPage is TasksPage));
            Assert.Empty(Application.Current.MainPage.Navigation.ModalStack);
            ((IButtonController)((ContentPage)((NavigationPage)Application.Current.MainPage).CurrentPage).Content).SendClicked();
            Assert.True(Host.Until(() => ((NavigationPage)Application.Current.MainPage).CurrentPage.BindingContext is LoginViewModel));
            Assert.Equal("4321", vm.SmsCode);
            // The stored user has the full name split at the space: Ana Cruz becomes FirstName Ana
            // and LastName Cruz.
            var user = host.Store.Users.Values.Single();
            Assert.Equal(("ana@example.com", "secret-1", "Ana", "Cruz"), (user.Email, user.Password, user.FirstName, user.LastName));
            // LoginAsync runs on a pool thread and its Result is read, showing the new credentials
            // sign in against the same host and return the same UserId.
            var login = Task.Run(() => Mobile.UserNetWorkService.LoginAsync("ana@example.com", "secret-1", true, "EmailPassword")).Result;
            Assert.Equal(user.UserId, login.Data.LocalUserDataModel.UserId);
        }

        [Fact]
        public void Register_toasts_the_servers_message_when_it_refuses()
        {
            using var host = new Host();
            // A user already stored with the same email makes the server refuse, and its message
            // becomes the toast text.
            host.Store.AddUser(new StoredUser { Email = "ana@example.com", Password = "x" });
            var vm = Filled();

            vm.RegisterCommand.Execute(null);

            Assert.True(Host.Saw("[toast] Warning\nThis email is already registered (position 2, long)"));
            Assert.IsNotType<TasksPage>(((NavigationPage)Application.Current.MainPage).CurrentPage);
        }

        [Theory]
        [InlineData("buttons", true)]
        [InlineData("name", true)]
        [InlineData("confirmation", true)]
        [InlineData("network", false)]
        public void Register_sends_nothing_without_enabled_buttons_a_field_matching_passwords_or_network(string missing, bool online)
        {
            // Passing online as false covers the offline case; each other row breaks one condition
            // that Filled had satisfied.
            using var host = new Host(online);
            var vm = Filled();
            if (missing == "buttons") vm.AreButtonsEnabled = false;
            if (missing == "name") vm.FullName = "";
            if (missing == "confirmation") vm.ConfirmPassword = "secret-2";

            vm.RegisterCommand.Execute(null);

            // IsBusy turning false does not by itself show that nothing was sent, so a short sleep
            // gives any late request time to reach host.Store.Requests before the check.
            Assert.True(Host.Until(() => !vm.IsBusy));
            System.Threading.Thread.Sleep(200);
            Assert.DoesNotContain(host.Store.Requests, r => r.Contains("Register"));
        }
    }
}
