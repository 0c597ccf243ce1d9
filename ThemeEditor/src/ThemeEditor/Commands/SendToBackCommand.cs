namespace ThemeEditor.Commands
{
    using ThemeEditor.View;
    using Utility.Undo;

    /// <summary>
    /// Defines the SendToBackCommand class 
    /// </summary>
    internal class SendToBackCommand : Command
    {
        /// <summary>
        /// Here themeView of ThemeAreaViewCollection variable is declared
        /// </summary>
        private ThemeAreaViewCollection themeView;

        /// <summary>
        /// Area of Area class type variable is declared.
        /// </summary>
        private ThemeDataModel.Area area;

        /// <summary>
        /// Here int oldPosition variable is declared
        /// </summary>
        private int oldPosition;

        /// <summary>
        /// Initializes a new instance of the SendToBackCommand class
        /// </summary>
        /// <param name="themeView">Theme view</param>
        /// <param name="area">Area element</param>
        public SendToBackCommand(ThemeAreaViewCollection themeView, ThemeDataModel.Area area)
        {
            this.themeView = themeView;
            this.area = area;
            // The index is captured at build time. Undo is correct only if the collection has not
            // changed in other ways since then.
            this.oldPosition = themeView.IndexOf(area);
        }

        /// <summary>
        /// Method DoCommand for SendToBackCommand.
        /// </summary>
        public override void DoCommand()
        {
            this.themeView.SendToBack(this.area);
        }

        /// <summary>
        /// Method UndoCommand for SendToBackCommand.
        /// </summary>
        public override void UndoCommand()
        {
            this.themeView.Remove(this.area);
            this.themeView.Insert(this.oldPosition, this.area);
        }
    }
}
