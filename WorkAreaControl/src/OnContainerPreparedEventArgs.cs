using System;

namespace WorkAreaControl
{
    /// <summary>
    /// Raised by WorkArea once an item's container is prepared.
    /// </summary>
    public class OnContainerPreparedEventArgs : EventArgs
    {
        public object item;

        public OnContainerPreparedEventArgs(object item)
        {
            this.item = item;
        }
    }
}
