// Stand-in for Rg.Plugins.Popup.Services (the popup plugin's navigation): a stack of popup pages
// over the app; a pushed page appears, a removed page disappears.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Stubs;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Services
{
    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }

        Task PushAsync(PopupPage page, bool animate = true);

        Task PopAsync(bool animate = true);

        Task PopAllAsync(bool animate = true);

        Task RemovePageAsync(PopupPage page, bool animate = true);

        void Clear();
    }

    public static class PopupNavigation
    {
        public static IPopupNavigation Instance { get; } = new StandInPopupNavigation();
    }

    class StandInPopupNavigation : IPopupNavigation
    {
        readonly List<PopupPage> stack = new List<PopupPage>();

        public IReadOnlyList<PopupPage> PopupStack
        {
            get
            {
                lock (stack)
                    return stack.ToList();
            }
        }

        /// <summary>
        /// Unlike the plugin, which renders the page and plays its animation before its task ends,
        /// this stub ignores animate, draws nothing and returns a finished task.
        /// </summary>
        public Task PushAsync(PopupPage page, bool animate = true)
        {
            lock (stack)
            {
                if (stack.Contains(page))
                    throw new InvalidOperationException("The page is already in the popup stack.");
                stack.Add(page);
            }
            // Shown over the app, so it takes the app's resources and answers dialogs.
            page.Parent = Application.Current;
            PlatformStandIn.Enable(page);
            ((IPageController)page).SendAppearing();
            return Task.CompletedTask;
        }

        public Task PopAsync(bool animate = true)
        {
            PopupPage top;
            lock (stack)
            {
                if (stack.Count == 0)
                    throw new InvalidOperationException("The popup stack is empty.");
                top = stack[stack.Count - 1];
            }
            return RemovePageAsync(top, animate);
        }

        public Task PopAllAsync(bool animate = true)
        {
            Clear();
            return Task.CompletedTask;
        }

        public Task RemovePageAsync(PopupPage page, bool animate = true)
        {
            lock (stack)
            {
                if (!stack.Remove(page))
                    throw new InvalidOperationException("The page is not in the popup stack.");
            }
            ((IPageController)page).SendDisappearing();
            page.Parent = null;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Closes every popup, the top one first.
        /// </summary>
        public void Clear()
        {
            while (true)
            {
                PopupPage top;
                lock (stack)
                {
                    if (stack.Count == 0)
                        return;
                    top = stack[stack.Count - 1];
                }
                RemovePageAsync(top);
            }
        }
    }
}
