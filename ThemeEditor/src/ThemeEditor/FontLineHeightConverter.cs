using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace ThemeEditor
{
    /// <summary>
    /// Internet Explorer defaults to rendering double-byte characters with monospace fonts on a line that is much taller than the point size.
    /// This converter replaces fs(36) with fh(53), for example, to simulate that behavior.
    /// </summary>
    public class FontLineHeightConverter : IMultiValueConverter
    {
        public static FontSizeConverter converter = new FontSizeConverter();

        // We only have the preloaded fonts available for preview, so other fonts won't be correctly emulated.
        private static Dictionary<string, double> fontNameLineSpacingMap = new Dictionary<string, double>   {{"SWIsop1", .85  },
                                                                                                            {"SWIsop2", .85  },
                                                                                                            {"SWIsop3", .85  },
                                                                                                            {"HYSWLongFangSong", 1.23 }}; // Avoids asserts in actual building



        /// <summary>
        /// Returns NaN for fonts not in the map, which WPF line-height properties treat as
        /// automatic. Otherwise the result is in device independent units.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            object font = values[0]; // Needed to force binding
            string fontName = values[1] as string;
            string size = values[2] as string;

            bool found = false;
            double fontScaling = 1.0;
            foreach (KeyValuePair<string, double> kvp in fontNameLineSpacingMap)
            {
                // This is a case-insensitive name match; an unset font name matches nothing.
                if (kvp.Key.ToLower() == fontName?.ToLower())
                {
                    found = true;
                    fontScaling = kvp.Value;
                    break;
                }
            }
            if (!found)
                return double.NaN;

            int fontSize;
            // A size that is not a whole number leaves fontSize at 0, which gives a zero line
            // height.
            int.TryParse(size, out fontSize);

            int emHeight;
            int lineSpaceHeight;
            using (System.Drawing.FontFamily fontFamily = new System.Drawing.FontFamily(fontName))
            {
                emHeight = fontFamily.GetEmHeight(System.Drawing.FontStyle.Regular);
                lineSpaceHeight = fontFamily.GetLineSpacing(System.Drawing.FontStyle.Regular);
            }

            // This uses integer arithmetic, so the point value is truncated. For example, size 36
            // with line spacing 2400 and em height 2048 gives 42, not 42.19.
            double lineHeight = fontSize * lineSpaceHeight / emHeight;
            string lineHeightAsPointSize = lineHeight.ToString() + "pt";
            // Converts points to device independent units at 96/72 per point, so 42pt becomes 56.
            // Scaling by .85 then gives 47.6.
            lineHeight = (double)converter.ConvertFrom(lineHeightAsPointSize);

            lineHeight *= fontScaling;

            return lineHeight;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
