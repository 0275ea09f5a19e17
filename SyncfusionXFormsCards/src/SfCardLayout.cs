using System.Collections.Generic;
using Xamarin.Forms;

namespace Syncfusion.XForms.Cards
{
    /// <summary>
    /// Holds a stack of cards; the last child is the top card.
    /// </summary>
    [ContentProperty(nameof(Children))]
    public class SfCardLayout : ContentView
    {
        internal Grid baseLayout = new Grid();

        public SfCardLayout()
        {
            baseLayout.ChildAdded += OnCardAdded;
            baseLayout.ChildRemoved += OnCardRemoved;
            Content = baseLayout;
        }

        /// <summary>
        /// Gets the cards, stacked on each other; the last one is on top.
        /// </summary>
        public IList<View> Children => baseLayout.Children;

        private void OnCardAdded(object sender, ElementEventArgs e)
        {
            if (e.Element is SfCardView card)
            {
                card.CardLayout = this;
                card.IsAddedInLayout = true;
            }
        }

        private void OnCardRemoved(object sender, ElementEventArgs e)
        {
            if (e.Element is SfCardView card)
            {
                card.CardLayout = null;
                card.IsAddedInLayout = false;
            }
        }
    }
}
