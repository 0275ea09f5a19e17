/*
 * Drives SfCardView and SfCardLayout without a device. PlatformStandIn.Install runs before any
 * card is built. LayOut enables every element for the platform and lays the card out at 300 by
 * 200, and Pan feeds gesture events to the card's own pan recognizer. Layout tests read the
 * indicator strip, a BoxView beside a ContentView in the card's inner StackLayout. Dismissal tests
 * cover the IsDismissed property, the Dismissing and Dismissed events with their Cancel flag, and
 * swipes: a long pan slides the card off, while a short or cancelled one returns it to
 * TranslationX 0.
 */
using System;
using System.Linq;
using Stubs;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Cards;
using Tests.Support;
using Xamarin.Forms;
using Xunit;

namespace Tests.Cards
{
    public class CardViewTests
    {
        static SfCardView NewCard()
        {
            PlatformStandIn.Install();
            return new SfCardView();
        }

        // Lays the card out at 300x200 as a renderer would, and returns its indicator strip.
        static BoxView LayOut(SfCardView card)
        {
            // Forms lays out only elements whose IsPlatformEnabled is true, so the card and every
            // descendant are switched on before Layout.
            foreach (var element in new Element[] { card }.Concat(card.Descendants()))
                ((VisualElement)element).IsPlatformEnabled = true;
            card.Layout(new Rectangle(0, 0, 300, 200));
            // Work queued during layout is flushed so the Bounds read afterwards are final.
            PlatformStandIn.RunPending();
            // The card's Content must be a StackLayout holding exactly one BoxView, the strip;
            // Single fails if that shape changes.
            return ((StackLayout)((ContentView)card).Content).Children.OfType<BoxView>().Single();
        }

        // The card's pan recognizer, driven as the platform drives it.
        static IPanGestureController Pan(SfCardView card)
        {
            return card.GestureRecognizers.OfType<PanGestureRecognizer>().Single();
        }

        [Fact]
        public void DefaultCardShowsALeftStripBesideTheContent()
        {
            var card = NewCard();
            card.Content = new Label { Text = "A" };
            // The default strip is 5 thick on the left, so it spans the full 200 height at x 0.
            Assert.Equal(new Rectangle(0, 0, 5, 200), LayOut(card).Bounds);
        }

        [Theory]
        [InlineData(IndicatorPosition.Left, true, 0, 0, 8, 200)]
        [InlineData(IndicatorPosition.Left, false, 0, 0, 8, 200)]
        [InlineData(IndicatorPosition.Top, true, 0, 0, 300, 8)]
        [InlineData(IndicatorPosition.Top, false, 0, 0, 300, 8)]
        [InlineData(IndicatorPosition.Right, true, 292, 0, 8, 200)]
        [InlineData(IndicatorPosition.Right, false, 292, 0, 8, 200)]
        [InlineData(IndicatorPosition.Bottom, true, 0, 192, 300, 8)]
        [InlineData(IndicatorPosition.Bottom, false, 0, 192, 300, 8)]
        public void StripSitsOnItsSideWhateverTheOrder(IndicatorPosition position, bool contentFirst, double x, double y, double width, double height)
        {
            var card = NewCard();
            var label = new Label { Text = "A" };
            card.IndicatorThickness = 8;
            card.IndicatorColor = Color.Red;
            if (contentFirst)
                card.Content = label;
            // Passes through a position on the other axis first, so the size requests are swapped.
            card.IndicatorPosition = position == IndicatorPosition.Left || position == IndicatorPosition.Right ? IndicatorPosition.Top : IndicatorPosition.Right;
            card.IndicatorPosition = position;
            if (!contentFirst)
                card.Content = label;

            var strip = LayOut(card);
            var stack = (StackLayout)strip.Parent;
            // Left and Top put the strip before the content in the stack, and Right and Bottom put
            // it after.
            bool stripFirst = position == IndicatorPosition.Left || position == IndicatorPosition.Top;
            bool upright = position == IndicatorPosition.Left || position == IndicatorPosition.Right;
            Assert.Equal(stripFirst ? 0 : 1, stack.Children.IndexOf(strip));
            // A vertical strip fixes its width at the thickness and leaves its height at -1, and a
            // horizontal strip does the reverse. The earlier pass across axes checks that the
            // other request is set back to -1.
            Assert.Equal(upright ? 8 : -1, strip.WidthRequest);
            Assert.Equal(upright ? -1 : 8, strip.HeightRequest);
            // Right and Bottom strips start at the far edge less the thickness: 300 - 8 = 292 for
            // x, or 200 - 8 = 192 for y.
            Assert.Equal(new Rectangle(x, y, width, height), strip.Bounds);
            Assert.Equal(Color.Red, strip.BackgroundColor);
            Assert.Same(label, ((ContentView)stack.Children[stripFirst ? 1 : 0]).Content);
        }

        [Fact]
        public void BorderLookReachesTheBorder()
        {
            var card = NewCard();
            // The card is cast to SfBorder, so each look property set on the card must show up on
            // the border. The defaults are white, corner 1, width 1 and black.
            var border = (SfBorder)card;
            Assert.Equal(Color.White, border.BackgroundColor);
            Assert.Equal(new Thickness(1), border.CornerRadius);
            Assert.Equal(1, border.BorderWidth);
            Assert.Equal(Color.Black, border.BorderColor);

            card.BackgroundColor = Color.Yellow;
            card.BorderWidth = 3;
            card.BorderColor = Color.Green;
            card.CornerRadius = new Thickness(10);
            card.HasShadow = true;
            card.ShadowColor = Color.Gray;
            Assert.Equal(Color.Yellow, border.BackgroundColor);
            Assert.Equal(3, border.BorderWidth);
            Assert.Equal(Color.Green, border.BorderColor);
            Assert.Equal(new Thickness(10), border.CornerRadius);
            Assert.True(border.HasShadow);
            Assert.Equal(Color.Gray, border.ShadowColor);
        }

        [Fact]
        public void DismissedLoneCardIsHiddenOnceOnly()
        {
            var card = NewCard();
            int dismissed = 0;
            card.Dismissed += (sender, e) => dismissed++;
            // Dismissing a card that is not in a layout hides it. Setting IsDismissed false and
            // then true again does not raise Dismissed a second time, so the count stays at 1.
            card.IsDismissed = true;
            Assert.False(card.IsVisible);
            card.IsDismissed = false;
            card.IsDismissed = true;
            Assert.Equal(1, dismissed);
        }

        [Theory]
        [InlineData(false, true)]
        [InlineData(true, true)]
        [InlineData(false, false)]
        public void DismissInALayoutRemovesThatCardUnlessCancelled(bool cancel, bool onTop)
        {
            var layout = new SfCardLayout();
            var under = NewCard();
            var top = NewCard();
            layout.Children.Add(under);
            layout.Children.Add(top);
            var card = onTop ? top : under;
            // A nonzero offset shows that a cancelled dismiss puts the card back at 0, while a
            // removed card keeps its 40.
            card.TranslationX = 40;
            card.Dismissed += (sender, e) => e.Cancel = cancel;
            card.IsDismissed = true;
            // Inside a layout, a dismiss removes that card from Children instead of hiding it,
            // whether it is on top or underneath. When Cancel is set, both cards stay in their
            // order.
            Assert.Equal(cancel ? new View[] { under, top } : new View[] { onTop ? under : top }, layout.Children);
            Assert.True(card.IsVisible);
            Assert.Equal(cancel ? 0 : 40, card.TranslationX);
        }

        [Theory]
        [InlineData(200, DismissDirection.Right)]
        [InlineData(-200, DismissDirection.Left)]
        public void LongSwipeDismissesInItsDirection(double distance, DismissDirection direction)
        {
            var card = NewCard();
            card.SwipeToDismiss = true;
            LayOut(card);
            DismissDirection? dismissing = null, dismissed = null;
            card.Dismissing += (sender, e) => dismissing = e.Direction;
            card.Dismissed += (sender, e) => dismissed = e.Direction;

            Pan(card).SendPanStarted(card, 1);
            // The pan distance becomes TranslationX directly, and because fading is on by default,
            // Opacity falls below 1 during the pan.
            Pan(card).SendPan(card, distance, 10, 1);
            Assert.Equal(distance, card.TranslationX);
            Assert.True(card.Opacity < 1);
            Pan(card).SendPanCompleted(card, 1);
            Host.Until(() => !card.IsVisible);

            // The sign of the distance picks the direction: +200 gives Right and -200 gives Left,
            // and both events report it.
            Assert.Equal(direction, dismissing);
            Assert.Equal(direction, dismissed);
            Assert.True(card.IsDismissed);
            Assert.False(card.IsVisible);
        }

        [Theory]
        [InlineData(100, false)]
        [InlineData(200, true)]
        public void ShortOrCancelledSwipePutsTheCardBack(double distance, bool cancel)
        {
            var card = NewCard();
            card.SwipeToDismiss = true;
            // Fading is turned off so the test can check that Opacity stays at 1 through the pan.
            card.FadeOutOnSwiping = false;
            LayOut(card);
            // A Dismissing handler cancels only in the 200 case; the 100 case shows a pan of that
            // length is too short to dismiss on its own.
            card.Dismissing += (sender, e) => e.Cancel = cancel;

            Pan(card).SendPanStarted(card, 1);
            Pan(card).SendPan(card, distance, 0, 1);
            Assert.Equal(1, card.Opacity);
            Pan(card).SendPanCompleted(card, 1);
            Host.Until(() => card.TranslationX == 0);

            Assert.Equal(0, card.TranslationX);
            Assert.False(card.IsDismissed);
            Assert.True(card.IsVisible);
        }

        [Theory]
        [InlineData(50, 0)]
        [InlineData(200, 300)]
        public void RegrabbedCardEndsAtRestOrSlidesOff(double distance, double end)
        {
            var card = NewCard();
            card.SwipeToDismiss = true;
            LayOut(card);
            Pan(card).SendPanStarted(card, 1);
            // A first pan of 100 is short, so the card springs back; waiting until it is under 60
            // catches it partway home.
            Pan(card).SendPan(card, 100, 0, 1);
            Pan(card).SendPanCompleted(card, 1);
            Host.Until(() => card.TranslationX < 60);

            Pan(card).SendPanStarted(card, 1);
            // A second pan from that point gives two outcomes. A further 50 lets the card settle
            // at 0 and stay visible, while 200 slides it to 300, fades it to 0 and hides it.
            // IsVisible is still true right after completion, so hiding waits for the slide to
            // end.
            Pan(card).SendPan(card, distance, 0, 1);
            Pan(card).SendPanCompleted(card, 1);
            Assert.True(card.IsVisible);
            Host.Until(() => card.Opacity == (end == 0 ? 1 : 0));
            Assert.Equal(end, card.TranslationX);
            Assert.Equal(end == 0, card.IsVisible);
        }

        [Fact]
        public void PanIsIgnoredWithoutSwipeToDismiss()
        {
            var card = NewCard();
            LayOut(card);
            Pan(card).SendPanStarted(card, 1);
            Pan(card).SendPan(card, 200, 0, 1);
            // Without SwipeToDismiss the pan leaves TranslationX at 0.
            Assert.Equal(0, card.TranslationX);
        }

        [Fact]
        public void StylesLoad()
        {
            PlatformStandIn.Install();
            // Constructing SfCardViewStyles must succeed and produce a ResourceDictionary.
            Assert.IsAssignableFrom<ResourceDictionary>(new SfCardViewStyles());
        }
    }
}
