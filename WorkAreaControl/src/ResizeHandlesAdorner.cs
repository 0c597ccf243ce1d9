/*
 * Adorner that shows resize handles around an element through a templated control. It reports a
 * press on any handle as the bubbling HandleMouseDown routed event, raised from the adorner
 * itself. The control made in GetControlForAdorner calls HandleMouseDownCallback back with the
 * handle's Position.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WorkAreaControl
{
    public class ResizeHandlesAdorner : Utility.Wpf.TemplatableAdorner
    {
        public delegate void HandleMouseDownEventHandler(object sender, HandleMouseDownEventArgs e);

        public static readonly RoutedEvent HandleMouseDownEvent = EventManager.RegisterRoutedEvent("HandleMouseDown", RoutingStrategy.Bubble, typeof(HandleMouseDownEventHandler), typeof(ResizeHanlesAdornerControl));

        public event HandleMouseDownEventHandler HandleMouseDown
        {
            add => base.AddHandler(HandleMouseDownEvent, value);
            remove => base.RemoveHandler(HandleMouseDownEvent, value);
        }

        /// <summary>
        /// The member names must match the template part names, because the control looks up
        /// "PART_" plus each name.
        /// </summary>
        public enum Position
        {
            TopLeft = 0x0,
            Top,
            TopRight,
            Right,
            BottomRight,
            Bottom,
            BottomLeft,
            Left
        }

        public ResizeHandlesAdorner(UIElement adornedElement)
            : base(adornedElement)
        {
        }

        protected override Utility.Wpf.TemplatableAdorner.TemplatableAdornerControl GetControlForAdorner()
        {
            return new ResizeHanlesAdornerControl(this);
        }

        internal void HandleMouseDownCallback(Position p, MouseButtonEventArgs e)
        {
            // The event source is this adorner; the args compute GrabPoint from AdornedElement's
            // current RenderSize.
            RaiseEvent(new HandleMouseDownEventArgs(HandleMouseDownEvent, this, p, e, base.AdornedElement));
        }
    }
}
