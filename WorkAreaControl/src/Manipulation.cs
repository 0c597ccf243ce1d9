namespace WorkAreaControl
{
    using System.Collections.Generic;
    using System.Windows;

    using Utility.Wpf;

    /// <summary>
    /// A WorkArea manipulation.  Each manipulation controls when and how elements are dragged around the WorkArea.  Each
    /// manipulation performs all the relevant measurements to determine what type of manipulation is being performed,
    /// how the manipulation affects the elements in the WorkArea, if the manipulation should be canceled, etc.
    /// </summary>
    public abstract class Manipulation
    {
        /// <summary>
        /// The position at which the user initially clicked to being the manipulation.  Whatever was under this
        /// original position is what gets modified by the manipulation.
        /// </summary>
        protected Point initialGrabPoint;

        /// <summary>
        /// The collection of snap lines on the workarea that can affect this manipulation.
        /// </summary>
        protected SnapCollection snapLines;

        /// <summary>
        /// Gets or sets the controls (and their bounding rectangle) this manipulation is acting upon.
        /// </summary>
        public Dictionary<DragResizeControl, Rect> Controls;

        /// <summary>
        /// Gets or sets the primary control (or the contrl closest to the beginning of the manipulation) of a manilpulation.
        /// </summary>
        protected DragResizeControl primaryControl;

        /// <summary>
        /// Set when the manipulation moves items dragged in from outside the work area.
        /// </summary>
        public bool FromDrag;

        /// <summary>
        /// Gets the active vertical SnapLine, or SnapLine.None if one is not being used.
        /// </summary>
        public SnapLine ActiveSnapVert { get; protected set; }

        /// <summary>
        /// Gets the active horizontal SnapLine, or SnapLine.None if one is not being used.
        /// </summary>
        public SnapLine ActiveSnapHorz { get; protected set; }

        /// <summary>
        /// Initializes a new instance of the Manipulation class.
        /// </summary>
        /// <param name="controls">The controls to perform the manipulation on.</param>
        /// <param name="initialGrabPoint">The initial point clicked to begin the manipulation.</param>
        /// <param name="snapLines">The collection of snap lines the manipulation can interact with.</param>
        protected Manipulation(IEnumerable<DragResizeControl> controls, Point initialGrabPoint, SnapCollection snapLines)
        {
            // The grab point is kept in work-area coordinates, the same space as the rectangles
            // from GetRect.
            this.initialGrabPoint = initialGrabPoint;
            this.snapLines = snapLines;
            this.ActiveSnapVert = this.ActiveSnapHorz = SnapLine.None;
            // Each control's rectangle is taken once here, so later updates always transform from
            // the starting geometry and errors do not build up.
            this.Controls = new Dictionary<DragResizeControl, Rect>();
            foreach (var control in controls)
            {
                // The first control yielded becomes primary, so the caller's ordering decides
                // which one it is.
                if (this.primaryControl == null)
                {
                    this.primaryControl = control;
                }

                // Dictionary.Add throws if the same control appears twice in the sequence.
                this.Controls.Add(control, this.GetRect(control));
            }
        }

        /// <summary>
        /// Updates all the controls under the manipulation based on the current state of the manipulation.  Called when the user
        /// causes any event that triggers the manipulaiton to update.
        /// </summary>
        /// <param name="newGrabPoint">The current grab point of the manipulation.</param>
        /// <param name="workAreaHeight">The height of the WorkArea, to constrain into.</param>
        /// <param name="workAreaWidth">The width of the WorkArea, to constrain into.</param>
        public abstract void Update(Point newGrabPoint, double workAreaHeight, double workAreaWidth);

        /// <summary>
        /// Gets the position rectangle from a control.
        /// </summary>
        /// <param name="control">The control to read the position from.</param>
        /// <returns>The position rectangle.</returns>
        protected virtual Rect GetRect(DragResizeControl control)
        {
            // Virtual so a subclass can read and write positions somewhere other than RectCanvas.
            return RectCanvas.GetRect(control);
        }

        /// <summary>
        /// Sets the position rectangle on a control.
        /// </summary>
        /// <param name="control">The control to set.</param>
        /// <param name="rect">The position rectangle to set.</param>
        protected virtual void SetRect(DragResizeControl control, Rect rect)
        {
            RectCanvas.SetRect(control, rect);
        }
    }
}
