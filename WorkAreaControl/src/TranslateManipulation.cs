/*
 * Moves one or more designer controls by the pointer's offset from the initial grab point. When
 * snapping is on, the primary control's proposed edges are matched against snap lines. The nearer
 * line on each axis shifts the whole offset and is recorded as active. Every control is then kept
 * inside the work area separately, so a group pressed against an edge can lose its spacing.
 */
using System;
using System.Windows;

namespace WorkAreaControl
{
    class TranslateManipulation : Manipulation
    {
        /**************************************************
         * Performs translation manipulation of a designer control. 
         **************************************************/
        public TranslateManipulation(DragResizeControl control, Point initialGrabPoint, SnapCollection snapLines)
            : this(new DragResizeControl[] { control }, initialGrabPoint, snapLines)
        {
        }

        public TranslateManipulation(System.Collections.Generic.IEnumerable<DragResizeControl> controls
            , Point initialGrabPoint, SnapCollection snapLines)
            : base(controls, initialGrabPoint, snapLines)
        {
        }

        /**************************************************
         * Translates the control by the mouse movement
         * since the operation began.
         **************************************************/
        public override void Update(Point newGrabPoint
            , double workAreaHeight
            , double workAreaWidth)
        {
            // Reversed sign (start minus current), so every position below subtracts delta.
            Vector delta = this.initialGrabPoint - newGrabPoint;

            // With no snap collection or snapping off, the raw offset is used and the active snap
            // lines are not changed.
            if (this.snapLines != null && this.snapLines.SnapSettings.SnapEnabled)
            {
                Vector snap = new Vector(0, 0);

                // Check for snaps!
                Rect newRect = new Rect(
                    this.Controls[this.primaryControl].X - delta.X,
                    this.Controls[this.primaryControl].Y - delta.Y,
                    this.Controls[this.primaryControl].Size.Width,
                    this.Controls[this.primaryControl].Size.Height);

                SnapLine leftLine = this.snapLines.FindVertSnapLine(new SnapLine(newRect.Left, newRect.Top, newRect.Bottom));
                SnapLine rightLine = this.snapLines.FindVertSnapLine(new SnapLine(newRect.Right, newRect.Top, newRect.Bottom));

                SnapLine topLine = this.snapLines.FindHorzSnapLine(new SnapLine(newRect.Top, newRect.Left, newRect.Right));
                SnapLine bottomLine = this.snapLines.FindHorzSnapLine(new SnapLine(newRect.Bottom, newRect.Left, newRect.Right));

                // The left line is used when there is no right line or when it is strictly nearer;
                // on a tie the right edge wins. Example: the pointer moves from (100,100) to
                // (110,100), so delta is (-10,0) and a primary at X 50, width 20, gets Left 60.
                // With a left line at 58 and no right line, snap.X is -2, delta becomes (-8,0),
                // and the primary lands at X 58.
                if (rightLine.IsNone() || Math.Abs(leftLine.Value - newRect.Left) < Math.Abs(rightLine.Value - newRect.Right))
                {
                    // New position left
                    snap.X = leftLine.Value - newRect.Left;
                    this.ActiveSnapVert = leftLine;
                }
                else
                {
                    // New position right
                    snap.X = rightLine.Value - newRect.Right;
                    this.ActiveSnapVert = rightLine;
                }

                if (bottomLine.IsNone() || Math.Abs(topLine.Value - newRect.Top) < Math.Abs(bottomLine.Value - newRect.Bottom))
                {
                    // New position top
                    snap.Y = topLine.Value - newRect.Top;
                    this.ActiveSnapHorz = topLine;
                }
                else
                {
                    // New position bottom
                    snap.Y = bottomLine.Value - newRect.Bottom;
                    this.ActiveSnapHorz = bottomLine;
                }

                // If the chosen line gives a NaN offset, that axis gets no snap rather than a NaN
                // position.
                if (double.IsNaN(snap.X))
                    snap.X = 0;
                if (double.IsNaN(snap.Y))
                    snap.Y = 0;
                // The snap is found from the primary control only, but it is applied to the shared
                // offset, so all controls shift by the same amount.
                delta -= snap;
            }

            foreach (System.Collections.Generic.KeyValuePair<DragResizeControl, Rect> pair in this.Controls)
            {
                Rect newRect = new Rect(
                    pair.Value.X - delta.X,
                    pair.Value.Y - delta.Y,
                    pair.Value.Size.Width,
                    pair.Value.Size.Height);

                // Ensure rectangle entirely within WorkingArea vertically.
                if (newRect.Y < 0)
                    newRect.Y = 0;

                // This far-edge check runs after the zero check. A control taller than the work
                // area therefore ends up with a negative Y.
                if (newRect.Y + newRect.Height > workAreaHeight)
                    newRect.Y = workAreaHeight - newRect.Height;

                // Ensure rectangle entirely within WorkingArea horizontally.
                if (newRect.X < 0)
                    newRect.X = 0;

                // The same order applies horizontally: a control wider than the area gets a
                // negative X.
                if (newRect.X + newRect.Width > workAreaWidth)
                    newRect.X = workAreaWidth - newRect.Width;

                this.SetRect(pair.Key, newRect);
            }
        }
    }
}
