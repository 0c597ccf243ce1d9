/*
 * Carries a resize-handle press up the element tree, together with the handle's Position, the
 * original mouse event and the adorned element. The constructor turns Position into GrabPoint, the
 * point on the adorned element's own render box where that handle sits. Left-side handles map to X
 * 0, right-side handles to the full width, and Top and Bottom to half the width. The height is
 * treated the same way.
 */
using System.Windows;
using System.Windows.Input;

namespace WorkAreaControl
{
    public class HandleMouseDownEventArgs : RoutedEventArgs
    {
        public ResizeHandlesAdorner.Position Position { get; private set; }
        public MouseButtonEventArgs Mouse { get; private set; }
        public UIElement AdornedElement { get; private set; }

        /// <summary>
        /// GrabPoint is kept as a public field because the constructor assigns GrabPoint.X and
        /// GrabPoint.Y; through a property returning the Point struct those assignments would not
        /// compile.
        /// </summary>
        public Point GrabPoint = new Point(0, 0);

        public HandleMouseDownEventArgs(RoutedEvent routedEvent, object source, ResizeHandlesAdorner.Position position, MouseButtonEventArgs mouse, UIElement adornedElement)
            : base(routedEvent, source)
        {
            this.Position = position;
            this.Mouse = mouse;
            this.AdornedElement = adornedElement;
            // For example, on a 100 by 40 element, Right gives X 100 here and Y 20 below, and
            // BottomLeft gives (0, 40).
            switch (Position)
            {
                case ResizeHandlesAdorner.Position.TopLeft:
                case ResizeHandlesAdorner.Position.BottomLeft:
                case ResizeHandlesAdorner.Position.Left:
                    GrabPoint.X = 0;
                    break;
                case ResizeHandlesAdorner.Position.TopRight:
                case ResizeHandlesAdorner.Position.Right:
                case ResizeHandlesAdorner.Position.BottomRight:
                    // RenderSize is read when the press happens, so it reflects the element's last
                    // layout.
                    GrabPoint.X = AdornedElement.RenderSize.Width;
                    break;
                case ResizeHandlesAdorner.Position.Top:
                case ResizeHandlesAdorner.Position.Bottom:
                    GrabPoint.X = AdornedElement.RenderSize.Width / 2;
                    break;
            }
            switch (Position)
            {
                case ResizeHandlesAdorner.Position.TopLeft:
                case ResizeHandlesAdorner.Position.Top:
                case ResizeHandlesAdorner.Position.TopRight:
                    GrabPoint.Y = 0;
                    break;
                case ResizeHandlesAdorner.Position.BottomRight:
                case ResizeHandlesAdorner.Position.Bottom:
                case ResizeHandlesAdorner.Position.BottomLeft:
                    GrabPoint.Y = AdornedElement.RenderSize.Height;
                    break;
                case ResizeHandlesAdorner.Position.Right:
                case ResizeHandlesAdorner.Position.Left:
                    GrabPoint.Y = AdornedElement.RenderSize.Height / 2;
                    break;
            }
        }
    }
}
