namespace ThemeEditor.Commands
{
    using ThemeDataModel;
    using Utility.Undo;

    /// <summary>
    /// Defines the ControlMovementCommand class which is inherited from Command class
    /// </summary>
    internal class ControlMovementCommand : Command
    {
        /// <summary>
        /// Here is the variable themePaperHeight declared
        /// </summary>
        private double themePaperHeight;

        /// <summary>
        /// Here is the variable themePaperWidth declared
        /// </summary>
        private double themePaperWidth;

        /// <summary>
        /// Here is the areas declaration of type Area array 
        /// </summary>
        private Area[] areas;

        /// <summary>
        /// Here is the declaration of MoveDirtype variable
        /// </summary>
        private MoveDirType sideOfMovement;

        /// <summary>
        /// Here is the variable offset declared 
        /// </summary>
        private double offset = 10;

        /// <summary>
        /// Initializes a new instance of the ControlMovementCommand class
        /// </summary>
        /// <param name="arrayAreas">Area collection</param>
        /// <param name="moveDirType">move direction type</param>
        /// <param name="themepaperheight">theme paper height</param>
        /// <param name="themepaperwidth">theme paper width</param>
        public ControlMovementCommand(Area[] arrayAreas, MoveDirType moveDirType, double themepaperheight, double themepaperwidth)
        {
            this.Areas = arrayAreas;
            this.SideOfMovement = moveDirType;
            this.ThemePaperHeight = themepaperheight;
            this.ThemePaperWidth = themepaperwidth;
        }

        /// <summary>
        /// Gets or sets the Accesser of ThemePaperHeight
        /// </summary>
        public double ThemePaperHeight
        {
            get { return this.themePaperHeight; }
            set { this.themePaperHeight = value; }
        }

        /// <summary>
        /// Gets or sets the Accesser of ThemePaperWidth
        /// </summary>
        public double ThemePaperWidth
        {
            get { return this.themePaperWidth; }
            set { this.themePaperWidth = value; }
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
        /// Gets or sets the Accesser of SideOfMovement 
        /// </summary>
        internal MoveDirType SideOfMovement
        {
            get { return this.sideOfMovement; }
            set { this.sideOfMovement = value; }
        }

        /// <summary>
        /// Gets or sets the Accesser of Offset
        /// </summary>
        public double Offset
        {
            get { return this.offset; }
            set { this.offset = value; }
        }

        /// <summary>
        /// Do the Command
        /// </summary>
        public override void DoCommand()
        {
            // The step is first cut to what every unlocked area has room for, so all move alike
            // and undo, which takes the one offset back, restores each of them.
            foreach (Area relArea in this.Areas)
            {
                if (!relArea.IsLocked)
                {
                    double room = this.SideOfMovement == MoveDirType.LEFT ? relArea.left
                        : this.SideOfMovement == MoveDirType.RIGHT ? this.ThemePaperWidth - relArea.right
                        : this.SideOfMovement == MoveDirType.TOP ? this.ThemePaperHeight - relArea.top
                        : relArea.bottom;
                    this.Offset = System.Math.Min(this.Offset, room);
                }
            }

            switch (this.SideOfMovement)
            {
                case MoveDirType.LEFT:
                    {
                        this.MoveLeft();
                    }

                    break;
                case MoveDirType.RIGHT:
                    {
                        this.MoveRight();
                    }

                    break;
                case MoveDirType.TOP:
                    {
                        this.MoveTop();
                    }

                    break;
                case MoveDirType.BOTTOM:
                    {
                        this.MoveBottom();
                    }

                    break;
            }
        }

        /// <summary>
        /// Method declaration for MoveLeft
        /// </summary>
        public void MoveLeft()
        {
            foreach (Area relArea in this.Areas)
            {
                if (relArea.IsLocked)
                {
                    continue;
                }

                //// Here we are seeing, if offset > i.left it will be negative
                if (this.offset > relArea.left)
                {
                    this.offset = relArea.left;
                }

                relArea.left = relArea.left - this.Offset;
                relArea.right = relArea.right - this.Offset;
            }
        }

        /// <summary>
        /// Method declaration for MoveRight
        /// </summary>
        public void MoveRight()
        {
            foreach (Area relArea in this.Areas)
            {
                if (relArea.IsLocked)
                {
                    continue;
                }

                // Room to the right is the paper width minus the right edge. For example, a width
                // of 800 and a right edge of 795 leave 5.
                double affordableoffset = this.ThemePaperWidth - relArea.right;
                if (this.Offset > affordableoffset)
                {
                    this.Offset = affordableoffset;
                }

                relArea.left = relArea.left + this.Offset;
                relArea.right = relArea.right + this.Offset;
            }
        }

        /// <summary>
        /// Method declaration for MoveTop
        /// </summary>
        public void MoveTop()
        {
            // This move adds to top and is bounded by the paper height minus top.
            foreach (Area relArea in this.Areas)
            {
                if (relArea.IsLocked)
                {
                    continue;
                }

                double affordableoffset = this.ThemePaperHeight - relArea.top;
                if (this.Offset > affordableoffset)
                {
                    this.Offset = affordableoffset;
                }

                relArea.top = relArea.top + this.Offset;
                relArea.bottom = relArea.bottom + this.Offset;
            }
        }

        /// <summary>
        /// Method declaration for MoveBottom
        /// </summary>
        public void MoveBottom()
        {
            foreach (Area relArea in this.Areas)
            {
                if (relArea.IsLocked)
                {
                    continue;
                }

                // This move subtracts from top and bottom, and the step is limited so bottom never
                // drops below 0.
                if (this.offset > relArea.bottom)
                {
                    this.offset = relArea.bottom;
                }

                relArea.top = relArea.top - this.Offset;
                relArea.bottom = relArea.bottom - this.Offset;
            }
        }

        /// <summary>
        /// Undo Command Method for ControlMovementCommand
        /// </summary>
        public override void UndoCommand()
        {
            // Undo applies the single stored offset, which may have been reduced during Do, in the
            // opposite direction to each unlocked area.
            foreach (Area relArea in this.Areas)
            {
                if (relArea.IsLocked)
                {
                    continue;
                }

                switch (this.SideOfMovement)
                {
                    case MoveDirType.LEFT:
                        {
                            relArea.left = relArea.left + this.Offset;
                            relArea.right = relArea.right + this.Offset;
                        }

                        break;
                    case MoveDirType.RIGHT:
                        {
                            relArea.left = relArea.left - this.Offset;
                            relArea.right = relArea.right - this.Offset;
                        }

                        break;
                    case MoveDirType.TOP:
                        {
                            relArea.top = relArea.top - this.Offset;
                            relArea.bottom = relArea.bottom - this.Offset;
                        }

                        break;
                    case MoveDirType.BOTTOM:
                        {
                            relArea.top = relArea.top + this.Offset;
                            relArea.bottom = relArea.bottom + this.Offset;
                        }

                        break;
                }
            }
        }
    }
}
