using System;

namespace Syncfusion.XForms.Cards
{
    /// <summary>
    /// Arguments of the Dismissing event; a handler sets Cancel to keep the card.
    /// </summary>
    public class DismissingEventArgs : EventArgs
    {
        public DismissDirection Direction { get; set; }

        public bool Cancel { get; set; }
    }

    /// <summary>
    /// Arguments of the Dismissed event.
    /// </summary>
    public class DismissedEventArgs : EventArgs
    {
        public DismissDirection Direction { get; set; }

        public bool Cancel { get; set; }
    }
}
