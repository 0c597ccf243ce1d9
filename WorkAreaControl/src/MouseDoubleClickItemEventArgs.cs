using System;
using System.Windows.Input;

namespace WorkAreaControl
{
    /// <summary>
    /// Raised by WorkArea when an item's container is double-clicked.
    /// </summary>
    public class MouseDoubleClickItemEventArgs : EventArgs
    {
        public object item;
        public MouseButtonEventArgs mouse;

        public MouseDoubleClickItemEventArgs(object item, MouseButtonEventArgs mouse)
        {
            this.item = item;
            this.mouse = mouse;
        }
    }
}
