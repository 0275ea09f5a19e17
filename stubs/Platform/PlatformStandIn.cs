// Stand-in for the phone platform Xamarin.Forms runs on (the Android/iOS platform services, ticker,
// system resources and the alert, action-sheet and prompt dialogs): work meant for the main thread is
// queued and run by RunPending, and what the user would see is printed through Show.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Stubs
{
    public static class PlatformStandIn
    {
        static readonly object gate = new object();
        static readonly object subscriber = new object();
        static readonly ConcurrentQueue<Action> pending = new ConcurrentQueue<Action>();
        static readonly List<StandInTimer> timers = new List<StandInTimer>();
        static Application watched;
        static bool installed;

        /// <summary>
        /// Everything shown to the user, in order, as "[kind] text".
        /// </summary>
        public static List<string> Shown { get; } = new List<string>();

        /// <summary>
        /// Sets Device.PlatformServices, registers the system resources and answers the page
        /// dialogs. Calling it again does nothing.
        /// </summary>
        public static void Install()
        {
            lock (gate)
            {
                if (installed)
                    return;
                installed = true;
            }

            Device.PlatformServices = new StandInPlatformServices();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, StandInSystemResources>();

            MessagingCenter.Subscribe<Page, AlertArguments>(subscriber, Page.AlertSignalName, (page, args) =>
            {
                Show("alert", args.Title + ": " + args.Message);
                args.SetResult(args.Accept != null);
            });
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(subscriber, Page.ActionSheetSignalName, (page, args) =>
            {
                List<string> buttons = (args.Buttons ?? Enumerable.Empty<string>()).ToList();
                Show("alert", args.Title + ": " + string.Join(" | ", buttons));
                args.SetResult(buttons.Count > 0 ? buttons[0] : args.Cancel);
            });
            MessagingCenter.Subscribe<Page, PromptArguments>(subscriber, Page.PromptSignalName, (page, args) =>
            {
                Show("alert", args.Title + ": " + args.Message);
                args.SetResult(args.InitialValue ?? string.Empty);
            });

            Watch(Application.Current);
        }

        /// <summary>
        /// Runs queued main-thread work and the timers that are due, until nothing is left to run.
        /// </summary>
        public static void RunPending()
        {
            Watch(Application.Current);
            long start = Stopwatch.GetTimestamp();
            while (true)
            {
                while (pending.TryDequeue(out Action action))
                    action();

                List<StandInTimer> due;
                lock (timers)
                    due = timers.Where(t => t.DueAt <= start).ToList();
                if (due.Count == 0 && pending.IsEmpty)
                    return;
                foreach (StandInTimer timer in due)
                    Fire(timer);
            }
        }

        /// <summary>
        /// Shows something to the user: prints "[kind] text" and adds it to Shown.
        /// </summary>
        public static void Show(string kind, string text)
        {
            string line = "[" + kind + "] " + text;
            lock (Shown)
                Shown.Add(line);
            Console.WriteLine(line);
        }

        /// <summary>
        /// Where the app's toast service ends up: the message, its position code and its length.
        /// </summary>
        public static void Toast(string message, int position, bool isLong)
        {
            Show("toast", message + " (position " + position + (isLong ? ", long)" : ", short)"));
        }

        internal static void Enqueue(Action action)
        {
            pending.Enqueue(action);
        }

        internal static void AddTimer(TimeSpan interval, Func<bool> callback)
        {
            var timer = new StandInTimer { Interval = interval, Callback = callback };
            timer.DueAt = Stopwatch.GetTimestamp() + Ticks(interval);
            lock (timers)
                timers.Add(timer);
        }

        static void Fire(StandInTimer timer)
        {
            bool again = timer.Callback();
            lock (timers)
            {
                if (again)
                    timer.DueAt = Stopwatch.GetTimestamp() + Math.Max(1, Ticks(timer.Interval));
                else
                    timers.Remove(timer);
            }
        }

        static long Ticks(TimeSpan interval)
        {
            return (long)(interval.TotalSeconds * Stopwatch.Frequency);
        }

        /// <summary>
        /// A page in the running app is drawn by the platform: its queued dialogs are sent from
        /// then on. This follows the app's main page, its descendants and its modal pages, and
        /// tells a page when it comes on screen and when it leaves it, as a phone does.
        /// </summary>
        internal static void Watch(Application app)
        {
            lock (gate)
            {
                if (app == null || app == watched)
                    return;
                watched = app;
            }
            app.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName != nameof(Application.MainPage) || app.MainPage == null)
                    return;
                // A new main page drops the modal pages shown over the old one.
                while (app.MainPage.Navigation.ModalStack.Count > 0)
                    app.MainPage.Navigation.PopModalAsync(false);
                Appear(app.MainPage);
            };
            app.DescendantAdded += (sender, e) => Enable(e.Element);
            // A modal covers the page beneath it and, when it closes, the page now on top appears
            // again; a shell or navigation page passes either on to the page it presents.
            app.ModalPushed += (sender, e) =>
            {
                var modals = app.MainPage.Navigation.ModalStack;
                ((IPageController)(modals.Count > 1 ? modals[modals.Count - 2] : app.MainPage)).SendDisappearing();
                Appear(e.Modal);
            };
            app.ModalPopped += (sender, e) =>
            {
                ((IPageController)e.Modal).SendDisappearing();
                Appear(app.MainPage.Navigation.ModalStack.LastOrDefault() ?? app.MainPage);
            };
            Appear(app.MainPage);
        }

        static void Appear(Page page)
        {
            Enable(page);
            if (page != null)
                ((IPageController)page).SendAppearing();
        }

        /// <summary>
        /// Marks a page and the pages and views under it as shown by the platform, as a renderer does.
        /// </summary>
        internal static void Enable(Element element)
        {
            if (element == null)
                return;
            if (element is VisualElement visual && !visual.IsPlatformEnabled)
            {
                visual.IsPlatformEnabled = true;
                if (visual is NavigationPage navigation)
                {
                    navigation.Pushed += (sender, e) =>
                    {
                        var stack = navigation.Navigation.NavigationStack;
                        if (stack.Count > 1)
                            ((IPageController)stack[stack.Count - 2]).SendDisappearing();
                        Appear(e.Page);
                    };
                    navigation.Popped += (sender, e) =>
                    {
                        ((IPageController)e.Page).SendDisappearing();
                        Appear(navigation.CurrentPage);
                    };
                }
            }
            foreach (Element child in ((IElementController)element).LogicalChildren.ToList())
                Enable(child);
        }

        class StandInTimer
        {
            public TimeSpan Interval;
            public Func<bool> Callback;
            public long DueAt;
        }
    }
}
