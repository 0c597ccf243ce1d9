using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace WorkAreaControl
{
    /// <summary>
    /// An Adorner used to display a snapline.
    /// </summary>
    public class SnapLineAdorner : Adorner
    {
        private WorkArea workArea;
        private SnapLine line;
        private Orientation orientation;

        /// <summary>
        /// The brush used to draw the snapline.
        /// </summary>
        private static Brush brush;

        /// <summary>
        /// Initializes static members of the SnapLineAdorner class.
        /// </summary>
        static SnapLineAdorner()
        {
            // A static brush shared by every adorner instance, so changing it changes all of them.
            brush = new SolidColorBrush(Color.FromArgb(125, 20, 20, 200));
        }

        /// <summary>
        /// Initializes a new instance of the SnapLineAdorner class.
        /// </summary>
        /// <param name="workArea">The workarea the adorner is a part of.</param>
        /// <param name="line">The SnapLine to draw.</param>
        /// <param name="orientation">The orientation of the SnapLine to adorn.</param>
        public SnapLineAdorner(WorkArea workArea, SnapLine line, Orientation orientation)
            : base(workArea)
        {
            this.workArea = workArea;
            this.line = line;
            this.orientation = orientation;
        }

        /// <summary>
        /// Renders the adorner on the adorned WorkArea.
        /// </summary>
        /// <param name="drawingContext">The context to draw in.</param>
        protected override void OnRender(DrawingContext drawingContext)
        {
            Point p1, p2;

            if (this.orientation == Orientation.Vertical)
            {
                // Draw a vertical line, or an x value
                p1 = new Point(this.line.Value, this.line.Min);
                p2 = new Point(this.line.Value, this.line.Max);
            }
            else
            {
                // Draw a horizontal line, or a y value
                p1 = new Point(this.line.Min, this.line.Value);
                p2 = new Point(this.line.Max, this.line.Value);
            }

            // Draw the line
            drawingContext.DrawLine(new Pen(brush, 2 / this.workArea.Scale), p1, p2);

            base.OnRender(drawingContext);
        }
    }
}
