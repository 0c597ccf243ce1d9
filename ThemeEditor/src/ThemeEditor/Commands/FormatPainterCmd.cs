namespace ThemeEditor.Commands
{
    using ThemeDataModel;
    using Utility.Undo;

    /// <summary>
    /// Defines the  FormatPainterCmd class
    /// </summary>
    internal class FormatPainterCmd : Command
    {
        /// <summary>
        /// Here is the backUpObject of textStyle declared
        /// </summary>
        private TextStyle backUpObject;

        /// <summary>
        /// Here is the ToObject of textStyle variable declared
        /// </summary>
        public TextStyle ToObject;

        /// <summary>
        /// Here is the FormObject of textStyle variable declared
        /// </summary>
        public TextStyle FromObject;

        /// <summary>
        /// Initializes a new instance of the FormatPainterCmd class
        /// </summary>
        /// <param name="InFromObject">from object</param>
        /// <param name="InToObject">to object</param>
        public FormatPainterCmd(TextStyle InFromObject, TextStyle InToObject)
        {
            this.ToObject = InToObject;
            this.FromObject = InFromObject;
        }

        /// <summary>
        /// DoCommand Method for FormatPainterCommand
        /// </summary>
        public override void DoCommand()
        {
            // A copy of the target style is taken at every Do, so redo refreshes the snapshot that
            // undo restores from.
            this.backUpObject = new TextStyle(this.ToObject);
            // Only font, size, bold, italic, underline, alignment and color are copied. Undo
            // restores the same seven fields from the copy.
            this.ToObject.fontfamily = this.FromObject.fontfamily;
            this.ToObject.size = this.FromObject.size;
            this.ToObject.IsBold = this.FromObject.IsBold;
            this.ToObject.IsItalic = this.FromObject.IsItalic;
            this.ToObject.IsUnderline = this.FromObject.IsUnderline;
            this.ToObject.AlignSide = this.FromObject.AlignSide;
            this.ToObject.color = this.FromObject.color;
        }

        /// <summary>
        /// UndoCommand method for FommaterPainterCommand
        /// </summary>
        public override void UndoCommand()
        {
            this.ToObject.fontfamily = this.backUpObject.fontfamily;
            this.ToObject.size = this.backUpObject.size;
            this.ToObject.IsBold = this.backUpObject.IsBold;
            this.ToObject.IsItalic = this.backUpObject.IsItalic;
            this.ToObject.IsUnderline = this.backUpObject.IsUnderline;
            this.ToObject.AlignSide = this.backUpObject.AlignSide;
            this.ToObject.color = this.backUpObject.color;
        }
    }
}
