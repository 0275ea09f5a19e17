using Project.Models.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using Xamarin.Forms.Internals;

namespace Mobile.ViewModels
{
    /// <summary>
    /// Keeps every member through linking, since bindings reach them only by reflection.
    /// </summary>
    [Preserve(AllMembers = true)]
    [DataContract]
    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so setters can call this with no
        /// argument.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName]string propertyName = null)
        {
            // Copies the handler first so an unsubscribe between the check and the call cannot
            // cause a null call.
            var changed = this.PropertyChanged;
            if (changed != null)
                changed(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The name every subclass calls; the same as NotifyPropertyChanged.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName]string propertyName = null) => NotifyPropertyChanged(propertyName);

        /// <summary>
        /// Stores the value and raises PropertyChanged only when it differs; true when it changed.
        /// </summary>
        protected bool SetProperty<T>(ref T backingStore, T value, [CallerMemberName]string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;
            backingStore = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        bool _isBusy;
        public bool IsBusy { get => _isBusy; set => SetProperty(ref _isBusy, value); }

        string _busyText;
        public string BusyText { get => _busyText; set => SetProperty(ref _busyText, value); }

        bool _progressBarRunning;
        public bool progressBarRunning { get => _progressBarRunning; set => SetProperty(ref _progressBarRunning, value); }

        bool _canProceed;
        public bool CanProceed { get => _canProceed; set => SetProperty(ref _canProceed, value); }

        public AccountIdInfo AccountID { get; set; } = new AccountIdInfo();
        public string UPN { get; set; }

        public UserValidateService validateUser { get; } = new UserValidateService();
        public AddLinkedAccountService addLinkedAccount { get; } = new AddLinkedAccountService();
        public BaseApplication baseApplication { get; } = new BaseApplication();

        /// <summary>
        /// Applies the theme's colours for the screen's new state. The app's theme
        /// (Themes/LightTheme.xaml) defines no colours, so there is nothing to apply.
        /// </summary>
        protected void ChangeThemeColor()
        {
        }

        /// <summary>
        /// The calling code that goes before a number of the country (CommonHelper.CountryMobileRegex).
        /// </summary>
        protected string VerifyNumber(string countryCode)
        {
            return countryCode == "EG" ? "+20" : string.Empty;
        }

        /// <summary>
        /// The text to show, cut to limit characters when a limit is given.
        /// </summary>
        protected string Extrapolate(string text, int limit = 0)
        {
            return limit > 0 && text.Length > limit ? text.Substring(0, limit) : text;
        }

        public BaseViewModel()
        {
        }
    }
}
