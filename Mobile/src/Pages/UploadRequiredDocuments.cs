using System.Collections.Generic;
using System.Threading.Tasks;
using Mobile.ViewModels;
using Project.Models.API;
using Project.Models.Models;
using RestSharp;
using Xamarin.Forms;

namespace Mobile.Pages
{
    /// <summary>
    /// The Upload Required Documents page opened from the settings screen: the documents the user must upload.
    /// </summary>
    public class UploadRequiredDocuments : ContentPage
    {
        public UploadRequiredDocuments()
        {
            Title = "Upload Required Documents";
            var list = new ListView();
            list.SetBinding(ListView.ItemsSourceProperty, nameof(UploadRequiredDocumentsViewModel.Documents));
            Content = list;
        }
    }

    /// <summary>
    /// The view model App.Navigator binds to <see cref="UploadRequiredDocuments"/>.
    /// </summary>
    public class UploadRequiredDocumentsViewModel : BaseViewModel
    {
        List<string> documents;

        public List<string> Documents { get => documents; set => SetProperty(ref documents, value); }

        /// <summary>
        /// Loads the required documents from the backend; none when the call fails.
        /// </summary>
        public async Task OnGetData()
        {
            var result = await ApplicationSettings.Client().ExecuteAsync(new RestRequest("api/Documents/GetRequiredDocuments"));
            Documents = (result.IsSuccessful ? result.As<ReturnValue<List<string>>>().Value : null) ?? new List<string>();
        }
    }
}
