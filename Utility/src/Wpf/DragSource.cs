/*
 * A content control that starts a drag-and-drop of its Data once the left button is pressed on it
 * and the pointer then moves far enough. The press records a start point, each preview move checks
 * the distance from it, and the button release cancels the pending drag. The drop offers only the
 * Copy effect.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows.Markup;
using System.Security.Permissions;

namespace Utility.Wpf
{
    public class DragSource : ContentControl, IDragSource
    {

        #region DataProperty

        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof(object), typeof(DragSource));

        [Description("Data"), Category("Data Category"), Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]     
        public object Data
        {
            get { return GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }
        #endregion

        private Point dragStartPosition;
        private bool dragStarted;

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            dragStartPosition = e.GetPosition(this);
            // Set here and cleared on release or when a drag begins, so at most one drag starts
            // per press.
            dragStarted = true;
            base.OnPreviewMouseLeftButtonDown(e);
        }

        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            if (dragStarted)
            {
                Vector diff = e.GetPosition(this) - dragStartPosition;
                // Either axis alone can start the drag. Both distances are measured in this
                // control's coordinates from the press point.
                if (Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance
                    || Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance)
                {
                    // Cleared before DoDragDrop, which runs until the drop ends, so moves after it
                    // do not start a second drag.
                    dragStarted = false;
                    Mouse.Capture(this);
                    DragDrop.DoDragDrop(this, this.Data, DragDropEffects.Copy);
                    Mouse.Capture(null);
                    e.Handled = true;
                }

            }
            else
            {
                base.OnPreviewMouseMove(e);
            }
        }

        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            dragStarted = false;
            base.OnPreviewMouseLeftButtonUp(e);
        }

    }
}
