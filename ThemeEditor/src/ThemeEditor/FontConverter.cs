using System.Windows.Media;

namespace ThemeEditor
{
    /// <summary>
    /// Reads the font family of a TextStyle.
    /// </summary>
    public static class FontConverter
    {
        public static FontFamilyConverter converter = new FontFamilyConverter();
    }
}
