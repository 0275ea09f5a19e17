using System;
using Mobile.ViewModels;

namespace Mobile
{
    /// <summary>
    /// View model of the contact-us screen.
    /// </summary>
    public class ContactUsViewModel : BaseViewModel, IDisposable
    {
        /// <summary>
        /// The view model holds nothing that needs releasing.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
