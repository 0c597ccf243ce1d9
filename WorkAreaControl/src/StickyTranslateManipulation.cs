/*
 * Drags designer controls but holds them still until the pointer has moved far enough from where
 * the drag began. While stuck, each update only checks the distance. Once the distance is reached,
 * the flag clears and later updates go to the base translation, which handles snapping and
 * clamping.
 */
using System;
using System.Windows;

namespace WorkAreaControl
{

    internal class StickyTranslateManipulation : TranslateManipulation
    {
        
        public Boolean Stuck { get => stuck; set => stuck = value; }
        /// <summary>
        /// Straight-line distance in the same units as the grab points. With 4, a move of (3,0) has
        /// length 3 and stays stuck; a move of (3,4) has length 5 and releases.
        /// </summary>
        public double StickDistance { get; protected set; }

        /**************************************************
         * Performs translation manipulation of a designer control. 
         **************************************************/
        public StickyTranslateManipulation(DragResizeControl control, Point initialGrabPoint
            , SnapCollection snapLines, double stickDistance)
            : this(new DragResizeControl[] { control }, initialGrabPoint, snapLines, stickDistance)
        {
        }

        /// <summary>
        /// Starts true, so every new manipulation begins stuck. The public setter can set it back
        /// to true.
        /// </summary>
        Boolean stuck = true;

        public StickyTranslateManipulation(
            System.Collections.Generic.IEnumerable<DragResizeControl> controls
            , Point initialGrabPoint, SnapCollection snapLines, double stickDistance) 
            : base(controls, initialGrabPoint, snapLines)
        {
            this.StickDistance = stickDistance;
        }

        /**************************************************
         * Translates the control by the mouse movement
         * since the operation began.
         **************************************************/
        public override void Update(Point newGrabPoint
            , double workAreaHeight, double workAreaWidth)
        {
            if (this.Stuck)
            {
                Vector delta = newGrabPoint - this.initialGrabPoint;
                // The update that crosses the threshold only clears the flag and moves nothing.
                // The controls first move on the next update.
                if (delta.Length >= this.StickDistance)
                {
                    this.stuck = false;
                }
            }
            else
            {
                base.Update(newGrabPoint, workAreaHeight, workAreaWidth);
            }
        }
    }
}
