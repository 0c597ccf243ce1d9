/*
 * A FloatPanel that can fade each child according to how far the pointer is from it. UpdateOpacity
 * queues at most one pending pass on the application dispatcher at Render priority. That pass sets
 * every child's opacity from the child's MinOpacity, MaxOpacity and DecayRate attached values,
 * which default to 0, 1 and 0.01.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Utility.Wpf
{
    public class FloatFadingPanel : FloatPanel
    {
        public static readonly DependencyProperty MinOpacityProperty
            = DependencyProperty.RegisterAttached("MinOpacity", typeof(double), typeof(FloatFadingPanel),
            new PropertyMetadata(0.0));

        public static readonly DependencyProperty MaxOpacityProperty
            = DependencyProperty.RegisterAttached("MaxOpacity", typeof(double), typeof(FloatFadingPanel),
            new PropertyMetadata(1.0));

        public static readonly DependencyProperty DecayRateProperty
            = DependencyProperty.RegisterAttached("DecayRate", typeof(double), typeof(FloatFadingPanel),
            new PropertyMetadata(0.01));

        public static void SetMinOpacity(DependencyObject element, double value)
        {
            element.SetValue(MinOpacityProperty, value);
        }

        public static double GetMinOpacity(DependencyObject element)
        {
            return (double)element.GetValue(MinOpacityProperty);
        }

        public static void SetMaxOpacity(DependencyObject element, double value)
        {
            element.SetValue(MaxOpacityProperty, value);
        }

        public static double GetMaxOpacity(DependencyObject element)
        {
            return (double)element.GetValue(MaxOpacityProperty);
        }

        public static void SetDecayRate(DependencyObject element, double value)
        {
            element.SetValue(DecayRateProperty, value);
        }

        public static double GetDecayRate(DependencyObject element)
        {
            return (double)element.GetValue(DecayRateProperty);
        }

        /// <summary>
        /// True from the moment a pass is queued until the pass runs, so repeated calls in between
        /// add no more dispatcher work.
        /// </summary>
        private bool opacityUpdatePending = false;

        public void UpdateOpacity()
        {
            if (!opacityUpdatePending)
            {
                opacityUpdatePending = true;
                // Application.Current must exist. The pass runs later on its dispatcher, not
                // inside this call.
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Render,
                            new UpdateOpacityBackgroundJob(UpdateOpacityBackground));
            }
        }

        private delegate void UpdateOpacityBackgroundJob();

        private void UpdateOpacityBackground()
        {
            if (opacityUpdatePending)
            {
                opacityUpdatePending = false;

                foreach (UIElement element in Children)
                {
                    double maxOpacity = FloatFadingPanel.GetMaxOpacity(element);
                    double minOpacity = FloatFadingPanel.GetMinOpacity(element);
                    double distance = GetDistance(element, Mouse.GetPosition(element));
                    double decayRate = FloatFadingPanel.GetDecayRate(element);
                    // Opacity falls exponentially from MaxOpacity at distance 0 toward MinOpacity.
                    // With the defaults, a distance of 100 gives e^-1, about 0.37, and a distance
                    // of 300 gives about 0.05.
                    element.Opacity = (maxOpacity - minOpacity) * Math.Exp(-decayRate * distance) + minOpacity;
                }
            }
        }

        private static double GetDistance(UIElement element, Point p)
        {
            // The bounds are the element's rendered size in its own coordinates, the same space
            // that Mouse.GetPosition(element) reports in.
            return Geometry.Rectangle.MinDistance(new Rect(new Point(0, 0), element.RenderSize), p);
        }
    }
}
