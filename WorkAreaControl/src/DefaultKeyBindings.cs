namespace WorkAreaControl
{
    using System.Windows.Input;

    /// <summary>
    /// Default key bindings used by WorkArea.
    /// </summary>
    public class DefaultKeyBindings : IKeyBindings
    {
        /// <summary>
        /// Checks to see if a key used to indicate toggling an item into or out of selection is pressed.
        /// </summary>
        /// <returns>True if toggling is pressed.</returns>
        public virtual bool ToggleInSelection()
        {
            // Either Ctrl key counts; the key state is read when called, not taken from an event.
            return Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);
        }

        /// <summary>
        /// Checks to see if a key used to indicate deleting an item is pressed.
        /// </summary>
        /// <param name="e"></param>
        /// <returns>True if delete pressed.</returns>
        public virtual bool FocusedDelete(KeyEventArgs e)
        {
            // Virtual so a subclass can pick a different delete key.
            return e.Key == Key.Delete;
        }
    }
}
