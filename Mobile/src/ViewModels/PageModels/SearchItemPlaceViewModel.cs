/*
 * Holds place search results as a serializable list, plus one command that list items are tapped
 * through.
 */
using System.Collections.ObjectModel;
using Xamarin.Forms;
using System.Runtime.Serialization;
using Xamarin.Forms.Internals;
using Mobile.Resource;
using Xamarin.Essentials;
using Navigation = Xamarin.Forms.NavigationPage;
using Mobile.Models;
using Mobile.ViewModels.PageModels;

namespace Mobile.ViewModels.PageModels
{
    /// <summary>
    /// Preserve keeps every member from being stripped by the linker, since they are reached only
    /// through bindings and serialization.
    /// </summary>
    [Preserve(AllMembers = true)]
    [DataContract]
    public class SearchItemPlaceViewModel
    {    

        #region Fields
        Command<object> itemTappedCommand;
        ObservableCollection<Models.SeachPlaceModel> _navigationList;
        #endregion

        #region Constructor
        public SearchItemPlaceViewModel()
        {            
        }
        #endregion

        #region Public Properties
        public Command<object> ItemTappedCommand
        {
            get
            {
                // Built on first read and cached in the field, so every later read returns the
                // same command instance.
                return itemTappedCommand ?? (itemTappedCommand = new Command<object>(NavigateToNextPage));
            }
        }

        /// <summary>
        /// Only this property is a DataMember, so it alone is serialized; its setter replaces the
        /// whole collection without raising any change notification.
        /// </summary>
        [DataMember(Name = "navigationList")]
        public ObservableCollection<Models.SeachPlaceModel> NavigationList { get => _navigationList; set => _navigationList = value; }
        
        #endregion

        #region Private Methods
        void NavigateToNextPage(object selectedItem)
        {
            
        }
        #endregion                
    }
}
