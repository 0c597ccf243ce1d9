namespace ThemeEditor.Commands
{
    using System;
    using ThemeDataModel;
    using ThemeEditor.View;
    using Utility.Undo;

    /// <summary>
    /// Defines the BringToFrontCommand class 
    /// </summary>
    internal class BringToFrontCommand : Command
    {
        /// <summary>
        /// Here themeView of type ThemeAreaViewCollection is declared
        /// </summary>
        private ThemeAreaViewCollection themeView;

        /// <summary>
        /// Here area of Area datatype is declared
        /// </summary>
        private ThemeDataModel.Area area;

        /// <summary>
        /// Here oldPostion variable declared
        /// </summary>
        private int oldPosition;

        /// <summary>
        /// Initializes a new instance of the BringToFrontCommand class.
        /// </summary>
        /// <param name="themeView">Collection of areas</param>
        /// <param name="area">Area element</param>
        public BringToFrontCommand(ThemeAreaViewCollection themeView, ThemeDataModel.Area area)
        {
            this.themeView = themeView;
            this.area = area;
            // The index is captured when the command is built. Undo puts the area back there by
            // removing it and inserting it again.
            this.oldPosition = themeView.IndexOf(area);
        }

        /// <summary>
        /// Method DoCommand for BringToFrontCommand.
        /// </summary>
        public override void DoCommand()
        {
            this.themeView.BringToFront(this.area);
        }

        /// <summary>
        /// Method UndoCommand for BringToFrontCommand.
        /// </summary>
        public override void UndoCommand()
        {
            this.themeView.Remove(this.area);
            this.themeView.Insert(this.oldPosition, this.area);
        }
    }
}
