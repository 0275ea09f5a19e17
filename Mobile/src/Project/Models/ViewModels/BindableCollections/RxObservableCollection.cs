using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Project.Models.ViewModels.BindableCollections
{
    /// <summary>
    /// An observable collection for binding lists to views.
    /// </summary>
    public class RxObservableCollection<T> : ObservableCollection<T>
    {
        public RxObservableCollection(IEnumerable<T> items) : base(items)
        {
        }
    }
}
