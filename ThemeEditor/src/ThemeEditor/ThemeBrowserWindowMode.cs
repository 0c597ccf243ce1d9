namespace ThemeEditor
{
    /// <summary>
    /// The theme browser window  mode
    /// </summary>
    public enum ThemeBrowserWindowMode
    {
        /// <summary>
        /// Represents open window
        /// </summary>
        Open,
        /// <summary>
        /// Represents save window
        /// </summary>
        Save
    }
}
