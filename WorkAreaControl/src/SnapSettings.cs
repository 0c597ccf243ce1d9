namespace WorkAreaControl
{
    /// <summary>
    /// A object describing the basic parameters of the snapping features of a WorkArea.
    /// </summary>
    public class SnapSettings
    {
        /// <summary>
        /// Gets or sets a value indicating whether the WorkArea should snap at all.
        /// </summary>
        public bool SnapEnabled;

        /// <summary>
        /// Gets or sets the maximum snap distance allowed in a WorkArea.
        /// </summary>
        public double SnapDistance;

        /// <summary>
        /// Gets or sets the maximum distance to extend a snap line for the WorkArea.
        /// </summary>
        public double ExtendLineDistance;
    }
}
