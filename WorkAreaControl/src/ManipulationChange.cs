namespace WorkAreaControl
{
    using System.Windows;

    /// <summary>
    /// A manipulation change.  Represents one element being changed in a manipulation.
    /// </summary>
    public struct ManipulationChange
    {
        /// <summary>
        /// Gets or sets the changed item.
        /// </summary>
        public object Item { get; set; }

        /// <summary>
        /// Gets or sets the old size/position of the changed item.
        /// </summary>
        public Rect OldPosition { get; set; }

        /// <summary>
        /// Gets or sets the new size/position of the changed item.
        /// </summary>
        public Rect NewPosition { get; set; }
    }
}
