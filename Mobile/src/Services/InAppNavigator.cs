using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Mobile.Services
{
    /// <summary>
    /// The app's navigation page: each page it pushes is created together with its view model,
    /// which becomes the page's BindingContext.
    /// </summary>
    public class InAppNavigator : NavigationPage
    {
        public InAppNavigator(Page root, object viewModel) : base(root)
        {
            root.BindingContext = viewModel;
        }

        /// <summary>
        /// Creates the page and its view model, binds them and pushes the page.
        /// </summary>
        public Task PushAsync<TPage, TViewModel>()
            where TPage : Page, new()
            where TViewModel : new()
        {
            return PushAsync<TPage, TViewModel>((Func<TViewModel, Task>)null);
        }

        /// <summary>
        /// Creates the page and its view model, binds them, runs initialize on the view model and
        /// pushes the page.
        /// </summary>
        public Task PushAsync<TPage, TViewModel>(Action<TViewModel> initialize)
            where TPage : Page, new()
            where TViewModel : new()
        {
            return PushAsync<TPage, TViewModel>(vm =>
            {
                initialize?.Invoke(vm);
                return Task.CompletedTask;
            });
        }

        /// <summary>
        /// Creates the page and its view model, binds them, awaits initialize on the view model and
        /// pushes the page on the main page the user sees: this navigator, or the shell that replaced it.
        /// </summary>
        public async Task PushAsync<TPage, TViewModel>(Func<TViewModel, Task> initialize)
            where TPage : Page, new()
            where TViewModel : new()
        {
            var page = new TPage();
            var viewModel = new TViewModel();
            page.BindingContext = viewModel;

            if (initialize != null)
                await initialize(viewModel);

            await Application.Current.MainPage.Navigation.PushAsync(page);
        }
    }
}
