namespace ThemeEditor.Commands
{
    /// <summary>
    /// Specifies how elements to be aligned
    /// </summary>
    public enum AlignType
    {
        /// <summary>
        /// Align across left edge
        /// </summary>
        LEFT,
        /// <summary>
        /// Align across right edge
        /// </summary>
        RIGHT,
        /// <summary>
        /// Align across top edge
        /// </summary>
        TOP,
        /// <summary>
        /// Align across bottom edge
        /// </summary>
        BOTTOM,
        /// <summary>
        /// Align across vertical center
        /// </summary>
        CENTER,
        /// <summary>
        /// Align across horizontal center
        /// </summary>
        MIDDLE
    }
}
