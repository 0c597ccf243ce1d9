namespace ThemeEditor.Commands
{
    /// <summary>
    /// The ordering mode
    /// </summary>
    internal enum OrderingMode
    {
        #region Fields

        /// <summary>
        /// The bring to front
        /// </summary>
        BRING_TO_FRONT,
        /// <summary>
        /// The bring onestep forward
        /// </summary>
        BRING_ONESTEP_FORWARD,
        /// <summary>
        /// The send onestep backward
        /// </summary>
        SEND_ONESTEP_BACKWARD,
        /// <summary>
        /// The send to the back
        /// </summary>
        SEND_TO_BACK
        #endregion
    }
}
