/*
 * A Canvas that positions children through one attached Rect value instead of Left, Top, Width and
 * Height. Setting Rect writes Canvas.Left, Canvas.Top and the element's Width and Height. When
 * called through RectCanvas, the static position setters declared here hide the ones on Canvas and
 * throw.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Security.Permissions;

namespace Utility.Wpf
{
    public class RectCanvas : Canvas
    {
        public static readonly DependencyProperty RectProperty
            = DependencyProperty.RegisterAttached(
                "Rect",
                typeof(Rect),
                typeof(RectCanvas),
                new FrameworkPropertyMetadata(
                    default(Rect),
                    FrameworkPropertyMetadataOptions.AffectsRender
                    | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    OnRectChange));

        public static Rect GetRect(DependencyObject element)
        {
            return (Rect)element.GetValue(RectProperty);
        }
        public static void SetRect(DependencyObject element, Rect value)
        {
            element.SetValue(RectProperty, value);
        }

        /// <summary>
        /// The element must be a FrameworkElement. A Rect of (10, 20, 100, 50) gives Left 10, Top
        /// 20, Width 100 and Height 50.
        /// </summary>
        public static void OnRectChange(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            Rect newValue = (Rect)args.NewValue;
            FrameworkElement element = (FrameworkElement)obj;
            // These calls are qualified with Canvas so they reach the base setters rather than the
            // throwing ones below.
            Canvas.SetLeft(element, newValue.Left);
            Canvas.SetTop(element, newValue.Top);
            element.Width = newValue.Width;
            element.Height = newValue.Height;
        }

        public static void SetTop(UIElement element, double length)
        {
            SetOne();
        }
        public static void SetRight(UIElement element, double length)
        {
            SetOne();
        }
        public static void SetBottom(UIElement element, double length)
        {
            SetOne();
        }
        public static void SetLeft(UIElement element, double length)
        {
            SetOne();
        }

        private static void SetOne()
        {
            throw new InvalidOperationException(
                "Attached property Rect must be used to set position on RectCanvas");
        }
    }
}
