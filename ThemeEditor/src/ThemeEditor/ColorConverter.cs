using System.Windows.Media;

namespace ThemeEditor
{
    /// <summary>
    /// Reads the color of a TextStyle.
    /// </summary>
    public static class ColorConverter
    {
        /// <summary>
        /// Converts a color written as "#RRGGBB", "#AARRGGBB" or a color name.
        /// </summary>
        public static Color Convert(string color)
        {
            return (Color)System.Windows.Media.ColorConverter.ConvertFromString(color);
        }
    }
}
