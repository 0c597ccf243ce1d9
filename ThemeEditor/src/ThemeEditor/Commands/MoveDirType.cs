namespace ThemeEditor.Commands
{
    /// <summary>
    /// Direction to move
    /// </summary>
    public enum MoveDirType
    {
        /// <summary>
        /// Members LEFT, RIGHT, TOP and BOTTOM each name a direction of movement.
        /// </summary>
        LEFT,
        RIGHT,
        TOP,
        BOTTOM
    }
}
