/*
 * Makes a grid that, when tapped while enabled, scales up to 1.05 and back in two 60 ms linear
 * steps, then runs Command with CommandParameter. The write-only Tapped property drives IsEnabled,
 * so the grid is disabled only while the command runs.
 */
using System;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Mobile.Controls
{
    [Preserve(AllMembers = true)]
    public class TapAnimationGrid : Grid
    {
        public TapAnimationGrid()
        {
            Initialize();
        }

        public ICommand Command { set; get; }

        public object CommandParameter { set; get; }

        public bool Tapped
        {
            // Inverted mapping: true disables the grid, false enables it.
            set { IsEnabled = !value; }
        }


        void Initialize()
        {
            Tapped = false;
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += async (sender, e) =>
            {
                // Taps that arrive while the grid is disabled are dropped.
                if (!IsEnabled)
                    return;
                // Disabled from the start of the animation, so a second quick tap is dropped too.
                Tapped = true;
                await this.ScaleTo(1.05, 60, Easing.Linear);
                await this.ScaleTo(1, 60, Easing.Linear);
                if (Command != null)
                    Command.Execute(CommandParameter);
                // Re-enables the grid once Execute returns.
                Tapped = false;
            };
            this.GestureRecognizers.Add(tapGestureRecognizer);
        }

        private static void OnTapped(BindableObject bindable, object oldValue, object newValue)
        {
            var view = bindable as TapAnimationGrid;
            if (view != null)
            {
                if ((bool)newValue)
                {
                    view.Opacity = 0.5;
                }
                else view.Opacity = 1;
            }
        }
    }
}
