using System;

namespace WorkAreaControl
{
    /// <summary>
    /// Raised by WorkArea when an item's container is pressed, after the item is selected and
    /// before its move starts.
    /// </summary>
    public class MouseLeftClickItemEventArgs : EventArgs
    {
        public object item;

        public MouseLeftClickItemEventArgs(object item)
        {
            this.item = item;
        }
    }
}
