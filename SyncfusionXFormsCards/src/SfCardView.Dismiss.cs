/*
 * Swipe-to-dismiss runs on a pan gesture. Started records the rest translation, opacity and scale,
 * plus the width to measure against. Running moves the card and can fade it. Completed or Canceled
 * either raises Dismissing and slides the card away, or springs it back. All movement goes through
 * IAnimate.AnimateTo, which commits one animation named after IAnimate so that a new pan can abort
 * it. OnAnimationFinished turns a finished swipe into IsDismissed, and IsSwiped blocks further
 * pans until ResetCardToActualPosition clears it.
 */
using System;
using Xamarin.Forms;

namespace Syncfusion.XForms.Cards
{
    /// <summary>
    /// Swipe to dismiss: a horizontal pan moves the card, and a pan past half the parent's width
    /// dismisses it in the swipe's direction.
    /// </summary>
    public partial class SfCardView : IAnimate
    {
        /// <summary>
        /// Records the current opacity and scale as rest values, so a reset before any pan restores
        /// them. Each call adds another recognizer and handler.
        /// </summary>
        private void AddSwipeGesture()
        {
            PrevOpacity = Opacity;
            PrevScale = Scale;
            var panGesture = new PanGestureRecognizer();
            panGesture.PanUpdated += OnPanUpdated;
            GestureRecognizers.Add(panGesture);
        }

        private void OnPanUpdated(object sender, PanUpdatedEventArgs e)
        {
            // After an accepted swipe, pans are ignored until a reset clears IsSwiped.
            if (!SwipeToDismiss || IsSwiped)
            {
                return;
            }

            switch (e.StatusType)
            {
                case GestureStatus.Started:
                    // A card grabbed while it springs back is put at its rest position first.
                    if (this.AbortAnimation(nameof(IAnimate)))
                    {
                        ResetCardToActualPosition(0);
                    }

                    // TotalX is relative to where the gesture began, so the translation at Started
                    // becomes the base for Running.
                    PrevTranslationX = CurrentTranslationX = TranslationX;
                    PrevOpacity = Opacity;
                    PrevScale = Scale;
                    // The same width serves as the fade scale and as the dismiss threshold.
                    parentWidth = IsAddedInLayout ? CardLayout.Width : Width;
                    break;
                case GestureStatus.Running:
                    CurrentTranslationX = PrevTranslationX + e.TotalX;
                    TranslationX = CurrentTranslationX;
                    if (FadeOutOnSwiping)
                    {
                        // With parentWidth 400 and TotalX -100, opacity becomes PrevOpacity ×
                        // 0.75. At a distance of 400 or more it reaches 0, and Math.Max keeps it
                        // from going negative.
                        Opacity = PrevOpacity * Math.Max(0, 1 - (Math.Abs(e.TotalX) / parentWidth));
                    }

                    break;
                case GestureStatus.Completed:
                case GestureStatus.Canceled:
                    // A cancelled gesture never dismisses. With width 400, a Completed distance of
                    // 250 exceeds 200 and is treated as Right, while 150 springs back.
                    var distance = CurrentTranslationX - PrevTranslationX;
                    if (e.StatusType == GestureStatus.Completed && Math.Abs(distance) > parentWidth / 2)
                    {
                        dismissingEventArgs = new DismissingEventArgs();
                        dismissingEventArgs.Direction = distance > 0 ? DismissDirection.Right : DismissDirection.Left;
                        InvokeDismissingEvent(dismissingEventArgs);
                        // A handler that sets Cancel leaves IsSwiped false, so the card springs
                        // back instead.
                        IsSwiped = !dismissingEventArgs.Cancel;
                    }

                    // IsSwiped can only be true here if it was set just above, because the method
                    // returns early when it was already true. The card then slides one parent
                    // width from its start, for example from 0 to -400 on a left swipe.
                    if (IsSwiped)
                    {
                        // Slides the card off in the swipe's direction; IsDismissed is set when it ends.
                        ((IAnimate)this).AnimateTo(
                            250,
                            new AnimationArgs { Property = TranslationXProperty, EndValue = PrevTranslationX + (Math.Sign(distance) * parentWidth) },
                            new AnimationArgs { Property = OpacityProperty, EndValue = FadeOutOnSwiping ? 0 : PrevOpacity });
                    }
                    else
                    {
                        // Springs back over 250 ms to the values captured when the pan started.
                        ResetCardToActualPosition(250);
                    }

                    break;
            }
        }

        /// <summary>
        /// Puts the card back where the last pan started, as not dismissed.
        /// </summary>
        internal void ResetCardToActualPosition(double duration)
        {
            // These are cleared before animating, so that when this animation ends,
            // OnAnimationFinished does not mark the card dismissed, and pans are accepted again.
            IsSwiped = false;
            IsDismissed = false;
            ((IAnimate)this).AnimateTo(
                duration,
                new AnimationArgs { Property = TranslationXProperty, EndValue = PrevTranslationX },
                new AnimationArgs { Property = OpacityProperty, EndValue = PrevOpacity },
                new AnimationArgs { Property = ScaleProperty, EndValue = PrevScale });
        }

        /// <summary>
        /// Runs the animations together; a duration of 0 or less sets the end values at once.
        /// </summary>
        void IAnimate.AnimateTo(double duration, params AnimationArgs[] animationArgs)
        {
            // The end values are set and the finish handler runs synchronously, before the call
            // returns.
            if (duration <= 0)
            {
                foreach (var args in animationArgs)
                {
                    SetValue(args.Property, args.EndValue);
                }

                OnAnimationFinished();
                return;
            }

            var animation = new Animation();
            foreach (var args in animationArgs)
            {
                var property = args.Property;
                // Each child spans the whole 0–1 range, so all properties animate together. Each
                // starts from its current value, which is read with a cast to double.
                animation.Add(0, 1, new Animation(value => SetValue(property, value), (double)GetValue(property), args.EndValue));
            }

            // The name matches the one AbortAnimation uses at pan start. The finished callback
            // ignores the cancelled flag.
            animation.Commit(this, nameof(IAnimate), length: (uint)duration, finished: (value, cancelled) => OnAnimationFinished());
        }

        private void OnAnimationFinished()
        {
            // IsDismissed is set only after a swipe-out animation; resets clear IsSwiped first, so
            // their completion leaves it false.
            if (IsSwiped)
            {
                IsDismissed = true;
            }
        }
    }
}
