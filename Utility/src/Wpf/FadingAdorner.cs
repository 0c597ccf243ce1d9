/*
 * A templated adorner whose opacity follows the pointer: it is fully opaque near its content and
 * fades with distance down to a floor of 0.2. It listens to preview mouse moves on the topmost
 * element above its adorner layer, so moves anywhere under that root update it. It stops listening
 * once it is removed from its layer.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Controls.Primitives;

namespace Utility.Wpf
{
    public class FadingAdorner : TemplatableAdorner
    {
        public FadingAdorner(UIElement adornedElement, ControlTemplate template)
            : base(adornedElement, template) { }

        public FadingAdorner(UIElement adornedElement)
            : base(adornedElement) 
        {
            
        }

        private UIElement root;

        protected override void OnInitialized(EventArgs e)
        {
            // The adorned element needs an adorner layer by this point. GetRoot climbs from the
            // layer through visual parents until the next parent is missing or is not a UIElement.
            root = GetRoot(AdornerLayer.GetAdornerLayer(AdornedElement));
            root.PreviewMouseMove += FadingAdorner_MouseMove;
        }

        /// <summary>
        /// Taken off its layer, the adorner lets go of the root's mouse moves.
        /// </summary>
        protected override void OnVisualParentChanged(DependencyObject oldParent)
        {
            base.OnVisualParentChanged(oldParent);
            if (VisualParent == null && root != null) root.PreviewMouseMove -= FadingAdorner_MouseMove;
        }

        protected UIElement GetRoot(UIElement node)
        {
            DependencyObject d = VisualTreeHelper.GetParent(node);
            if (d != null && d is UIElement)
            {
                return GetRoot((UIElement)d);
            }
            else
            {
                return node;
            }
        }

        void FadingAdorner_MouseMove(object sender, MouseEventArgs e)
        {
            UpdateOpacity();
        }

        private void UpdateOpacity()
        {
            Point p = Mouse.GetPosition(Content);
            double distance = Geometry.Rectangle.MinDistance(new Rect(0, 0, Content.ActualWidth, Content.ActualHeight), p);
            // A distance of 0 gives 1, a distance of 100 gives 0.5, and from 160 on the opacity
            // stays at 0.2.
            Opacity = Math.Max((200 - distance) / 200, 0.2);
        }
    }
}
