using System;
using System.Threading.Tasks;
using Mobile.ViewModels;
using Xamarin.Forms;

namespace Mobile.Pages
{
    /// <summary>
    /// The Upload Required Documents page opened from the settings screen.
    /// </summary>
    public class UploadRequiredDocuments : ContentPage
    {
        public UploadRequiredDocuments()
        {
            Title = "Upload Required Documents";
        }
    }

    /// <summary>
    /// The view model App.Navigator binds to <see cref="UploadRequiredDocuments"/>.
    /// </summary>
    public class UploadRequiredDocumentsViewModel : BaseViewModel
    {
        /// <summary>
        /// Loads the user's required documents from the backend.
        /// </summary>
        public Task OnGetData()
        {
            throw new NotImplementedException("Settings screen and logout");
        }
    }
}
