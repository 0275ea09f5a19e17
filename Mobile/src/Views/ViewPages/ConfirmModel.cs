using System;
using Mobile.ViewModels.PageModels.Checkin;
using Project.Models.Models;

namespace Mobile.Views.ViewPages
{
    /// <summary>
    /// The check-in view model of the place ConfirmCheckin asks to confirm.
    /// </summary>
    public class ConfirmModel : CheckinViewModel, IDisposable
    {
        public ConfirmModel(PlaceDto place)
        {
            Place = place;
        }

        public void Dispose()
        {
        }
    }
}
