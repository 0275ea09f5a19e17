/*
 * Holds one explore item (id, image path, name, date, description, category) in write-only
 * properties on a BaseViewModel subclass. Each setter passes its backing field by reference to the
 * inherited SetProperty, so every assignment goes through the base class's change handling.
 */
using Newtonsoft.Json;
using Project.Models.Enums;
using System;
using Xamarin.Forms.Internals;

namespace Mobile.Models
{
    [Preserve(AllMembers = true)]
    public class EploreModel : Mobile.ViewModels.BaseViewModel
    {
        private int _id;
        private string _imagePath;
        private string _name;
        private string _date;
        private string _description;
        private CategoryTypeEnum _categoryType;

        public int Id { set { SetProperty(ref _id, value); } }
        public string ImagePath { set { SetProperty(ref _imagePath, value); } }
        public string Name { set { SetProperty(ref _name, value); } }
        public string Date { set { SetProperty(ref _date, value); } }
        public string Description { set { SetProperty(ref _description, value); } }
        public CategoryTypeEnum Type { set { SetProperty(ref _categoryType, value); } }


       

    }
}
