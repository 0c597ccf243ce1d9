/*
 * Aligns a fixed set of theme areas, as an undoable command, either to one edge or to a shared
 * center line. DoCommand picks one of six align methods by SideOfAlignment. Each method scans
 * Areas once to find the target coordinate, then walks them again, recording in Offset how far
 * each area must shift and moving only the unlocked ones. UndoCommand replays Offset with the
 * opposite sign for the same side. It therefore needs a prior DoCommand and Areas in the same
 * order, since offsets are matched to areas by position.
 */
namespace ThemeEditor.Commands
{
    using System.Linq;
    using ThemeDataModel;

    /// <summary>
    /// Defines the AlignCommand class
    /// </summary>
    public class AlignCommand : Utility.Undo.Command
    {
        /// <summary>
        /// Here is the variable areas of area array declare
        /// </summary>
        private Area[] areas;

        /// <summary>
        /// Here is the Align Side of type AlignType
        /// </summary>
        private AlignType sideOfAlignment;

        /// <summary>
        /// Here is the Offset declaration in double array
        /// </summary>
        private double[] offset;

        /// <summary>
        /// Initializes a new instance of the <see cref="AlignCommand"/> class
        /// </summary>
        /// <param name="arrayAreas">Area collection</param>
        /// <param name="alignType">Align type</param>
        /// <param name="activeworkArea">active workarea</param>
        public AlignCommand(Area[] arrayAreas, AlignType alignType, WorkAreaControl.WorkArea activeworkArea)
        {
            this.Areas = arrayAreas;
            this.SideOfAlignment = alignType;
            this.WorkArea = activeworkArea;
        }

        /// <summary>
        /// Gets or sets the Accesser of Areas 
        /// </summary>
        public Area[] Areas
        {
            get { return this.areas; }
            set { this.areas = value; }
        }

        /// <summary>
        /// Gets or sets the Accesser of SideOfAlignment
        /// </summary>
        internal AlignType SideOfAlignment
        {
            get { return this.sideOfAlignment; }
            set { this.sideOfAlignment = value; }
        }

        /// <summary>
        /// Gets the Accesser of WorkArea
        /// </summary>
        public WorkAreaControl.WorkArea WorkArea { get; private set; }

        /// <summary>
        /// Gets or sets the Accesser of Offset
        /// </summary>
        public double[] Offset
        {
            // Holds one signed shift per entry of Areas, by position, and each align method
            // rebuilds it. For LEFT and BOTTOM the value is subtracted from the area's
            // coordinates; for RIGHT, TOP, CENTER and MIDDLE it is added. UndoCommand applies the
            // reverse of each.
            get { return this.offset; }
            set { this.offset = value; }
        }

        /// <summary>
        /// Do the Command
        /// </summary>
        public override void DoCommand()
        {
            // Each branch replaces Offset wholesale, so calling DoCommand again records fresh
            // offsets taken from the areas' current positions.
            switch (this.SideOfAlignment)
            {
                case AlignType.LEFT:
                    {
                        this.AlignLeft();
                    }

                    break;
                case AlignType.RIGHT:
                    {
                        this.AlignRight();
                    }

                    break;
                case AlignType.TOP:
                    {
                        this.AlignTop();
                    }

                    break;
                case AlignType.BOTTOM:
                    {
                        this.AlignBottom();
                    }

                    break;
                case AlignType.CENTER:
                    {
                        this.AlignCenter();
                    }

                    break;
                case AlignType.MIDDLE:
                    {
                        this.AlignMiddle();
                    }

                    break;
            }
        }

        /// <summary>
        /// Method declaration for AlignLeft
        /// </summary>
        public void AlignLeft()
        {
            // itemIndex stays -1 when Areas is empty, so the second loop matches no index and
            // nothing moves; Offset is then an empty array.
            int itemIndex = -1;
            double toBeAligned = 0;
            this.Offset = new double[this.Areas.Count()];
            int i = 0;

            foreach (Area relArea in this.Areas)
            {
                //// This is for remembering whether, left position of any of the area is leftmost, if yes remember its position 
                //// That will be aligned position, toBeAligned and we will remember index also so while aligning that area will not be moved
                /*** Taken the minimum of all lefts of visible controls ***/
                /*** Other areas should be moved to make them align to left ***/

                if (i == 0)
                {
                    itemIndex = 0; // First Item itself is total left most item                   
                    toBeAligned = relArea.left;
                }
                else
                {
                    // Strict less-than keeps the earliest area when several share the smallest
                    // left, and that area is the one left untouched.
                    if (relArea.left < toBeAligned)
                    {
                        toBeAligned = relArea.left;
                        itemIndex = i;
                    }
                }

                i++;
            }

            // Worked example for the second pass: lefts 30, 10 and 25 give toBeAligned 10 and
            // itemIndex 1. Offset becomes 20, 0 and 15, and subtracting these puts every unlocked
            // left edge at 10 while each width is kept.
            i = 0;
            foreach (Area relArea in this.Areas)
            {
                if (i == itemIndex)
                {
                    this.Offset[i] = 0; // To avoid its own updation in alignment, as it is the aligned one
                    i++;
                    continue;
                }

                this.Offset[i] = relArea.left - toBeAligned;

                // A locked area still gets its offset recorded, so the array stays paired with
                // Areas by index, but its coordinates are not changed.
                if (!relArea.IsLocked)
                {
                    relArea.left = relArea.left - this.Offset[i];
                    relArea.right = relArea.right - this.Offset[i];
                }

                i++;
            }
        }

        /// <summary>
        /// Method declaration for AlignRight
        /// </summary>
        public void AlignRight()
        {
            int itemIndex = -1;
            double toBeAligned = 0;
            this.Offset = new double[this.Areas.Count()];
            int i = 0;

            foreach (Area relArea in this.Areas)
            {
                if (i == 0)
                {
                    itemIndex = 0; // First Item itself is total right most item
                    toBeAligned = relArea.right;
                }
                else
                {
                    // Mirror of AlignLeft: the greatest right edge is the target, and Offset is
                    // target minus right, never negative, added to both edges. Rights 50, 80 and
                    // 60 give offsets 30, 0 and 20, and all end at 80.
                    if (relArea.right > toBeAligned)
                    {
                        toBeAligned = relArea.right;
                        itemIndex = i;
                    }
                }

                i++;
            }

            i = 0;
            foreach (Area relArea in this.Areas)
            {
                if (i == itemIndex)
                {
                    this.Offset[i] = 0; // To avoid its own updation in alignment, as it is the aligned one
                    i++;
                    continue;
                }

                this.Offset[i] = toBeAligned - relArea.right;

                if (!relArea.IsLocked)
                {
                    relArea.left = relArea.left + this.Offset[i];
                    relArea.right = relArea.right + this.Offset[i];
                }

                i++;
            }
        }

        /// <summary>
        /// Method declaration for AlignTop
        /// </summary>
        public void AlignTop()
        {
            int itemIndex = -1;
            double toBeAligned = 0;
            this.Offset = new double[this.Areas.Count()];
            int i = 0;

            foreach (Area relArea in this.Areas)
            {
                if (i == 0)
                {
                    itemIndex = 0; // First Item itself is total top most item                
                    toBeAligned = relArea.top;
                }
                else
                {
                    // The area with the greatest top value is the reference. Every other area has
                    // target minus its top added to both top and bottom, so the offset is never
                    // negative and each height is kept.
                    if (relArea.top > toBeAligned)
                    {
                        toBeAligned = relArea.top;
                        itemIndex = i;
                    }
                }

                i++;
            }

            i = 0;
            foreach (Area relArea in this.Areas)
            {
                if (i == itemIndex)
                {
                    this.Offset[i] = 0;
                    i++;
                    continue;
                }

                this.Offset[i] = toBeAligned - relArea.top;

                if (!relArea.IsLocked)
                {
                    relArea.top = relArea.top + this.Offset[i];
                    relArea.bottom = relArea.bottom + this.Offset[i];
                }

                i++;
            }
        }

        /// <summary>
        /// Method declaration for AlignBottom
        /// </summary>
        public void AlignBottom()
        {
            int itemIndex = -1;
            double toBeAligned = 0;
            this.Offset = new double[this.Areas.Count()];
            int i = 0;

            foreach (Area relArea in this.Areas)
            {
                if (i == 0)
                {
                    itemIndex = 0; // First Item itself is total bottom most item                
                    toBeAligned = relArea.bottom;
                }
                else
                {
                    // The smallest bottom is the target. Offset is bottom minus target, never
                    // negative, and is subtracted from both top and bottom. Bottoms 40, 15 and 25
                    // give offsets 25, 0 and 10.
                    if (relArea.bottom < toBeAligned)
                    {
                        toBeAligned = relArea.bottom;
                        itemIndex = i;
                    }
                }

                i++;
            }

            i = 0;
            foreach (Area relArea in this.Areas)
            {
                if (i == itemIndex)
                {
                    this.Offset[i] = 0;
                    i++;
                    continue;
                }

                this.Offset[i] = relArea.bottom - toBeAligned;

                if (!relArea.IsLocked)
                {
                    relArea.top = relArea.top - this.Offset[i];
                    relArea.bottom = relArea.bottom - this.Offset[i];
                }

                i++;
            }
        }

        /// <summary>
        /// Method declaration for AlignCenter
        /// </summary>
        public void AlignCenter()
        {
            double leftmost = 0;
            double rightmost = 0;
            double maxAlign = 0;
            this.Offset = new double[this.Areas.Count()];
            int i = 0;

            foreach (Area relArea in this.Areas)
            {
                if (i == 0)
                {
                    leftmost = relArea.left;
                    rightmost = relArea.right;
                }
                else
                {
                    if (relArea.left < leftmost)
                    {
                        leftmost = relArea.left;
                    }

                    if (relArea.right > rightmost)
                    {
                        rightmost = relArea.right;
                    }
                }

                i++;
            }

            // maxAlign is the middle of the span covering all areas, not the average of their
            // centers. Areas at 0-20 and 40-100 give leftmost 0, rightmost 100 and maxAlign 50.
            maxAlign = leftmost + ((rightmost - leftmost) / 2);
            i = 0;

            foreach (Area relArea in this.Areas)
            {
                // Both branches reduce to maxAlign minus the area's own center, so the sign alone
                // says which way it moves. In the example, centers 10 and 70 give offsets 40 and
                // -20, leaving the areas at 40-60 and 20-80, both centered on 50. No area is
                // exempt; one already centered gets 0.
                if (relArea.left + ((relArea.right - relArea.left) / 2) < maxAlign)
                {
                    this.Offset[i] = maxAlign - relArea.left - ((relArea.right - relArea.left) / 2);
                }
                else
                {
                    this.Offset[i] = -(relArea.right - maxAlign - ((relArea.right - relArea.left) / 2));
                }

                if (!relArea.IsLocked)
                {
                    relArea.left = relArea.left + this.Offset[i];
                    relArea.right = relArea.right + this.Offset[i];
                }

                i++;
            }
        }

        /// <summary>
        /// Method declaration for AlignMiddle
        /// </summary>
        public void AlignMiddle()
        {
            double top = 0;
            double bottom = 0;
            double maxAlign = 0;
            this.Offset = new double[this.Areas.Count()];
            int i = 0;

            foreach (Area relArea in this.Areas)
            {
                if (i == 0)
                {
                    top = relArea.top;
                    bottom = relArea.bottom;
                }
                else
                {
                    if (relArea.bottom < bottom)
                    {
                        bottom = relArea.bottom;
                    }

                    if (relArea.top > top)
                    {
                        top = relArea.top;
                    }
                }

                i++;
            }

            // Same as AlignCenter on the vertical axis, using the greatest top and the smallest
            // bottom. Bottom-top pairs 0-10 and 50-90 give maxAlign 45.
            maxAlign = bottom + ((top - bottom) / 2);
            i = 0;

            foreach (Area relArea in this.Areas)
            {
                // Both branches again equal maxAlign minus the area's midpoint. Midpoints 5 and 70
                // give offsets 40 and -25, moving the areas to 40-50 and 25-65.
                if (relArea.bottom + ((relArea.top - relArea.bottom) / 2) < maxAlign)
                {
                    this.Offset[i] = maxAlign - relArea.bottom - ((relArea.top - relArea.bottom) / 2);
                }
                else
                {
                    this.Offset[i] = -(relArea.top - maxAlign - ((relArea.top - relArea.bottom) / 2));
                }

                if (!relArea.IsLocked)
                {
                    relArea.top = relArea.top + this.Offset[i];
                    relArea.bottom = relArea.bottom + this.Offset[i];
                }

                i++;
            }
        }

        /// <summary>
        /// Undo Command Method for AlignCommand
        /// </summary>
        public override void UndoCommand()
        {
            // Offset must already hold the values from the last DoCommand. i walks Areas in the
            // same order, so each area gets back its own offset.
            int i = 0;

            foreach (Area relArea in this.Areas)
            {
                // Locked areas were not moved, so they are skipped here, but i still advances to
                // keep the pairing with Offset.
                if (relArea.IsLocked)
                {
                    i++;
                    continue;
                }

                switch (this.SideOfAlignment)
                {
                    // Each case reverses the sign used by the matching align method, returning the
                    // area to where it was before DoCommand.
                    case AlignType.LEFT:
                        {
                            relArea.left = relArea.left + this.Offset[i];
                            relArea.right = relArea.right + this.Offset[i];
                        }

                        break;
                    case AlignType.RIGHT:
                        {
                            relArea.left = relArea.left - this.Offset[i];
                            relArea.right = relArea.right - this.Offset[i];
                        }

                        break;
                    case AlignType.TOP:
                        {
                            relArea.top = relArea.top - this.Offset[i];
                            relArea.bottom = relArea.bottom - this.Offset[i];
                        }

                        break;
                    case AlignType.BOTTOM:
                        {
                            relArea.top = relArea.top + this.Offset[i];
                            relArea.bottom = relArea.bottom + this.Offset[i];
                        }

                        break;
                    case AlignType.CENTER:
                        {
                            relArea.left = relArea.left - this.Offset[i];
                            relArea.right = relArea.right - this.Offset[i];
                        }

                        break;
                    case AlignType.MIDDLE:
                        {
                            relArea.top = relArea.top - this.Offset[i];
                            relArea.bottom = relArea.bottom - this.Offset[i];
                        }

                        break;
                }

                i++;
            }
        }
    }
}
