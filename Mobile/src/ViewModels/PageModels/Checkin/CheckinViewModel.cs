/*
 * Backs the check-in page for one place. Setting `Place` refreshes the name and address.
 * `CheckinCommand` shows progress, adds a membership for the place's id to the session user,
 * closes its popup on success and always hides progress. `Place` must be set before any property
 * or the command is used.
 */
using Project.Models.Mappings;
using Project.Models.Models;
using Project.Models.Models.UserModels;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Mobile.ViewModels.PageModels.Checkin
{
    public class CheckinViewModel:BaseViewModel
    {
        PlaceDto placeDto;
        PlaceDto place { set { placeDto = value; } }
        public PlaceDto Place { set { 
                place = value;
                OnPropertyChanged(nameof(PlaceName));
                OnPropertyChanged(nameof(Address));
            } }
        public string PlaceName => placeDto.Name;
        public string Address { 
            get { 
                var add = placeDto.Address;
                // For example "1 Main St", the platform splitter, then "Springfield, IL 62701".
                return $"{add.Street}{Device.RuntimePlatform.Splitter()}{add.City}, {add.State} {add.Zip}";
            }
        }
        public CheckinViewModel()
        {
        }

        Command command;
        Command checkinCommand { set { command = value; } }
        /// <summary>
        /// Lazily built once: the first read finds `command` null and stores a new Command through
        /// `checkinCommand`; later reads return that same instance.
        /// </summary>
        public Command CheckinCommand => command== null ? checkinCommand = new Command(o => Checkin()) : command;
        async void Checkin()
        {
            Device.RuntimePlatform.ShowProgressBar("Becoming a heliborne member..");
            var response = await SessionGlobal._User.Membership.AddMembership(placeDto.Id);
            
            if(response.IsSuccess)
            {
                await PopupNavigation.Instance.PopAsync();
                Device.RuntimePlatform.ShowSnackBar($"Heliborne membership has been activated for place-id {placeDto.Id} under user-id {SessionGlobal.userId}");
            }
            // Reached on both outcomes; a failed membership request only hides progress and leaves
            // the popup open.
            Device.RuntimePlatform.HideProgressBar();
        }
    }
}
