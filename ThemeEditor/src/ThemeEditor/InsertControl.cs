namespace ThemeEditor
{
    /// <summary>
    /// The insert control
    /// </summary>
    public enum InsertControl
    {
        /// <summary>
        /// The none
        /// </summary>
        NONE,
        /// <summary>
        /// The rectangle
        /// </summary>
        RECTANGLE,
        /// <summary>
        /// The horizontal line
        /// </summary>
        HORIZONTAL_LINE,
        /// <summary>
        /// The vertical line
        /// </summary>
        VERTICAL_LINE,
        /// <summary>
        /// The text
        /// </summary>
        TEXT,
        /// <summary>
        /// The bom table
        /// </summary>
        BOMTABLE,
        /// <summary>
        /// The independent vp
        /// </summary>
        INDEPENDENT_VP,
        /// <summary>
        /// The projected vp
        /// </summary>
        PROJECTED_VP,
        /// <summary>
        /// The imported note
        /// </summary>
        IMPORTED_NOTE,
        /// <summary>
        /// The bend table
        /// </summary>
        BENDTABLE,
        /// <summary>
        /// The hole table
        /// </summary>
        HOLETABLE
    }
}
