namespace ThemeEditor
{
    /// <summary>
    /// Units of the page as WPF lays it out.
    /// </summary>
    public static class FormatAwareCanvas
    {
        /// <summary>
        /// WPF units per inch.
        /// </summary>
        public const double DeviceIndependentUnitsPerInch = Utility.Wpf.Wpf.Dpi;
    }
}
