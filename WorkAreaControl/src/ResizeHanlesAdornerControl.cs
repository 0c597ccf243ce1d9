/*
 * Templated control that finds the handle parts by name, records which Position each one stands
 * for, and forwards a mouse press on any of them to its owning adorner.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WorkAreaControl
{
    [TemplatePart(Name = "PART_TopLeft", Type = typeof(Control))]
    [TemplatePart(Name = "PART_Top", Type = typeof(Control))]
    [TemplatePart(Name = "PART_TopRight", Type = typeof(Control))]
    [TemplatePart(Name = "PART_Right", Type = typeof(Control))]
    [TemplatePart(Name = "PART_BottomRight", Type = typeof(Control))]
    [TemplatePart(Name = "PART_Bottom", Type = typeof(Control))]
    [TemplatePart(Name = "PART_BottomLeft", Type = typeof(Control))]
    [TemplatePart(Name = "PART_Left", Type = typeof(Control))]
    class ResizeHanlesAdornerControl : Utility.Wpf.TemplatableAdorner.TemplatableAdornerControl
    {
        /// <summary>
        /// Maps each handle element found in the template back to its Position; it is filled in
        /// OnApplyTemplate.
        /// </summary>
        Dictionary<FrameworkElement, ResizeHandlesAdorner.Position> Handles = new Dictionary<FrameworkElement, ResizeHandlesAdorner.Position>();
        ResizeHandlesAdorner rha;

        public ResizeHanlesAdornerControl(ResizeHandlesAdorner rha)
            : base()
        {
            this.rha = rha;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Get reference to handle elements
            foreach (ResizeHandlesAdorner.Position p in Enum.GetValues(typeof(ResizeHandlesAdorner.Position)))
            {
                DependencyObject t = GetTemplateChild("PART_" + Enum.GetName(typeof(ResizeHandlesAdorner.Position), p));
                // Parts missing from the template are skipped, so a template may offer only some
                // of the handles.
                if (t != null)
                {
                    Handles.Add((FrameworkElement)t, p);
                }
            }

            // Set up handle events
            foreach (FrameworkElement c in Handles.Keys)
            {
                c.MouseDown += new MouseButtonEventHandler(c_MouseDown);
            }
        }

        void c_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // sender is one of the Handles keys, because this handler is attached only to those
            // elements.
            ResizeHandlesAdorner.Position p = Handles[(FrameworkElement)sender];
            rha.HandleMouseDownCallback(p, e);
            // Marking the press handled stops it bubbling on as an ordinary mouse event, so
            // elements beneath the handle do not also react.
            e.Handled = true;
        }
    }
}
