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

        public BaseViewModel()
        {
        }
    }
}
