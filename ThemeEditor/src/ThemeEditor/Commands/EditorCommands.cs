namespace ThemeEditor.Commands
{
    using System.Windows.Input;
    using ThemeEditor.Properties;

    /// <summary>
    /// Defines the commands of the editor that WPF does not define; the page handles them
    /// </summary>
    public static class EditorCommands
    {
        /// <summary>
        /// Scales the page to fit its tab, and keeps it fitted when the window is resized
        /// </summary>
        public static readonly RoutedUICommand EnableFitToWorkspace = new RoutedUICommand(Resources.ZoomToFit, "EnableFitToWorkspace", typeof(EditorCommands));

        /// <summary>
        /// Shows the page at its actual size
        /// </summary>
        public static readonly RoutedUICommand ZoomToActualSize = new RoutedUICommand(Resources.ZoomToActualSize, "ZoomToActualSize", typeof(EditorCommands));

        /// <summary>
        /// Closes the mini toolbars of the page
        /// </summary>
        public static readonly RoutedUICommand DismissPM = new RoutedUICommand(string.Empty, "DismissPM", typeof(EditorCommands));

        /// <summary>
        /// Bold, italic or underline on the selected text areas; the parameter is the KeyBinding
        /// that gave the command
        /// </summary>
        public static readonly RoutedUICommand KeyBoardShortCuts = new RoutedUICommand(string.Empty, "KeyBoardShortCuts", typeof(EditorCommands));
    }
}
