namespace WorkAreaControl
{
    using System.Windows.Input;

    /// <summary>
    /// The keys WorkArea asks about for selection toggling and deleting.
    /// </summary>
    public interface IKeyBindings
    {
        /// <summary>
        /// Checks to see if a key used to indicate toggling an item into or out of selection is pressed.
        /// </summary>
        bool ToggleInSelection();

        /// <summary>
        /// Checks to see if a key used to indicate deleting an item is pressed.
        /// </summary>
        bool FocusedDelete(KeyEventArgs e);
    }
}
