namespace WorkAreaControl
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Media;

    using Utility;

    /// <summary>
    /// A resize manipulation.  Allows user to resize selected controls by dragging.
    /// </summary>
    public class ResizeManipulation : Manipulation
    {
        /// <summary>
        /// An enum describing the allowed resizing directions options.
        /// </summary>
        public enum AllowedDirections
        {
            /// <summary>
            /// Resizing is allowed only in the vertical direction.
            /// </summary>
            Vertical,

            /// <summary>
            /// Resizing is allowed only in the horizontal direction.
            /// </summary>
            Horizontal,

            /// <summary>
            /// Resizing is allowed in both the vertical and horizontal directios.
            /// </summary>
            Both
        }

        /// <summary>
        /// The directions the user is allowed to resize.
        /// </summary>
        private AllowedDirections allowedDirections;

        /// <summary>
        /// The location which controls are anchored as they expand.
        /// </summary>
        private Point anchor;

        /// <summary>
        /// The transform to move from the controls initial sizes to their current sizes.
        /// </summary>
        private Transform transform;

        public bool MaintainAspectRatio;

        /// <summary>
        /// The control that is currently being resized.
        /// </summary>
        private DragResizeControl activeControl;

        /// <summary>
        /// The minimum size that controls can be resized to.
        /// </summary>
        private IMinContainerSize minSize;

        /// <summary>
        /// Gets the active control.
        /// </summary>
        public DragResizeControl ActiveControl
        {
            get { return this.activeControl; }
        }

        /// <summary>
        /// Initializes a new instance of the ResizeManipulation class.
        /// </summary>
        /// <param name="controls">The controls to perform the manipulation upon.</param>
        /// <param name="initialGrabPoint">The initial grab point to perform the manipulation with.</param>
        /// <param name="snapLines">The collection of snap lines the manipulation can interact with.</param>
        /// <param name="anchor">The location to anchor the controls on.</param>
        /// <param name="allowedDirections">The directions the controls are allowed to be resized.</param>
        public ResizeManipulation(IEnumerable<DragResizeControl> controls, Point initialGrabPoint, SnapCollection snapLines, Point anchor, AllowedDirections allowedDirections)
            : base(controls, initialGrabPoint, snapLines)
        {
            this.allowedDirections = allowedDirections;
            this.anchor = anchor;
        }

        /// <summary>
        /// Initializes a new instance of the ResizeManipulation class.
        /// </summary>
        /// <param name="control">The control to perform the manipulation upon.</param>
        /// <param name="initialGrabPoint">The initial grab point to perform the manipulation with.</param>
        /// <param name="snapLines">The collection of snap lines the manipulation can interact with.</param>
        /// <param name="allowedDirections">The directions the controls are allowed to be resized.</param>
        /// <param name="minSize">The minimum size the control can be resized to.</param>
        public ResizeManipulation(DragResizeControl control, Point initialGrabPoint, SnapCollection snapLines, AllowedDirections allowedDirections, IMinContainerSize minSize)
            : base(new DragResizeControl[] { control }, initialGrabPoint, snapLines)
        {
            this.activeControl = control;
            this.allowedDirections = allowedDirections;
            this.minSize = minSize;

            // The anchor is the edge opposite the grabbed one, so the element grows from that
            // fixed side.
            this.anchor = new Point();

            Rect r = this.GetRect(control);
            if (allowedDirections == AllowedDirections.Both || allowedDirections == AllowedDirections.Horizontal)
            {
                // Picks the edge farther from the grab point as the anchor; on a tie the left edge
                // is used.
                double leftDist = System.Math.Abs(initialGrabPoint.X - r.Left);
                if (System.Math.Abs(initialGrabPoint.X - r.Right) > leftDist)
                {
                    this.anchor.X = r.Right;
                }
                else
                {
                    this.anchor.X = r.Left;
                }
            }
            else
            {
                // With no horizontal resize the anchor sits in the middle, and the ratio there is
                // forced to 1 later anyway.
                this.anchor.X = (r.Left + r.Right) / 2;
            }

            if (allowedDirections == AllowedDirections.Both || allowedDirections == AllowedDirections.Vertical)
            {
                double topDist = System.Math.Abs(initialGrabPoint.Y - r.Top);
                if (System.Math.Abs(initialGrabPoint.Y - r.Bottom) > topDist)
                {
                    this.anchor.Y = r.Bottom;
                }
                else
                {
                    this.anchor.Y = r.Top;
                }
            }
            else
            {
                this.anchor.Y = (r.Top + r.Bottom) / 2;
            }
        }

        /// <summary>
        /// Updates the new controls with the current grab point.
        /// </summary>
        /// <param name="newGrabPoint">The new grab point.</param>
        /// <param name="workAreaHeight">The height of the WorkArea, to constrain vertically.</param>
        /// <param name="workAreaWidth">The width of the WorkArea, to constrain horizontally.</param>
        public override void Update(Point newGrabPoint, double workAreaHeight, double workAreaWidth)
        {
            // Get the max size available to us - the min across all the objects for the width and for the height
            double minHorizRatio = 0;
            double minVertRatio = 0;
            // The ratios stay 0 without a minimum size, so the later Max calls leave the raw ratio
            // untouched.
            if (minSize != null)
            {
                minHorizRatio = double.PositiveInfinity;
                minVertRatio = double.PositiveInfinity;
                // Takes the smallest needed scale across all the controls; a control with zero
                // width or height gives infinity, which the Min ignores.
                foreach (Rect rect in Controls.Values)
                {
                    // Example: MinContainerWidth 20 and control width 100 gives 0.2, so no control
                    // shrinks below a fifth of its start width.
                    minHorizRatio = System.Math.Min(minHorizRatio, minSize.MinContainerWidth / rect.Width);
                    minVertRatio = System.Math.Min(minVertRatio, minSize.MinContainerHeight / rect.Height);
                }
            }

            // Move the grapPoint to possibly snapped point
            // We find the active snap for the anchor, as that is the real movement
            if (snapLines != null && snapLines.SnapSettings.SnapEnabled)
            {
                // The grab point itself is snapped, both as a vertical line at its X and as a
                // horizontal line at its Y, each with zero extent.
                this.ActiveSnapVert = this.snapLines.FindVertSnapLine(new SnapLine(newGrabPoint.X, newGrabPoint.Y, newGrabPoint.Y, null));
                this.ActiveSnapHorz = this.snapLines.FindHorzSnapLine(new SnapLine(newGrabPoint.Y, newGrabPoint.X, newGrabPoint.X, null));

                if (!this.ActiveSnapVert.IsNone())
                {
                    newGrabPoint.X = this.ActiveSnapVert.Value;
                }
                if (!this.ActiveSnapHorz.IsNone())
                {
                    newGrabPoint.Y = this.ActiveSnapHorz.Value;
                }
            }

            // Clamped to the work area after snapping, so a snap line outside the area cannot push
            // the edge past it.
            newGrabPoint.X = System.Math.Max(0, newGrabPoint.X);
            newGrabPoint.Y = System.Math.Max(0, newGrabPoint.Y);
            newGrabPoint.X = System.Math.Min(workAreaWidth, newGrabPoint.X);
            newGrabPoint.Y = System.Math.Min(workAreaHeight, newGrabPoint.Y);

            // Calculate the percentage that the image has grown by
            double horizRatio = (newGrabPoint.X - anchor.X) / (initialGrabPoint.X - anchor.X);
            double vertRatio = (newGrabPoint.Y - anchor.Y) / (initialGrabPoint.Y - anchor.Y);
            // Modify by our multi-control scaling ratios
            horizRatio = System.Math.Max(horizRatio, minHorizRatio);
            vertRatio = System.Math.Max(vertRatio, minVertRatio);

            // Taken before the direction rule so that, with the aspect ratio locked, the larger
            // growth sets both axes.
            double maxRatio = System.Math.Max(horizRatio, vertRatio);

            // Modify by allowed directions
            if (allowedDirections != AllowedDirections.Both)
            {
                // With one direction allowed, the other ratio is pinned to 1 and maxRatio becomes
                // the allowed one.
                if (allowedDirections != AllowedDirections.Horizontal)
                {
                    horizRatio = 1;
                    maxRatio = vertRatio;
                }
                if (allowedDirections != AllowedDirections.Vertical)
                {
                    vertRatio = 1;
                    maxRatio = horizRatio;
                }
            }

            // Only the control passed to the single-control constructor is checked here; the list
            // constructor sets none, so its controls keep their own ratios.
            if (ActiveControl != null && ActiveControl.LockAspectRatio)
            {
                horizRatio = maxRatio;
                vertRatio = maxRatio;
            }

            // One scale around the anchor is applied to every control's starting rectangle, so a
            // group resizes together about one point.
            this.transform = new ScaleTransform(horizRatio, vertRatio, this.anchor.X, this.anchor.Y);
            foreach (KeyValuePair<DragResizeControl, Rect> pair in this.Controls)
            {
                Rect original = new Rect(pair.Value.Location, pair.Value.Size);
                original.Transform(this.transform.Value);
                this.SetRect(pair.Key, original);
            }
        }
    }
}
