using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

using ThemeDataModel;

namespace ThemeEditor
{
    /// <summary>
    /// Converts the four "pixel" values in an Area (top, right, bottom, left) to and from 
    /// a Rect (using the data units in the windows).
    /// 
    /// THIS IS A VERY SPECIAL CONVERTER - because it requires the IMultiValueConverter interface
    /// it uses a slightly non-standard syntax in the bindings.
    ///    Rect="{Binding RelativeSource={RelativeSource Self}, Path=Rect, Converter={StaticResource RectMultiConverter}, Mode=TwoWay}">
    ///		<Binding RelativeSource="{RelativeSource Self}" Path="ImageArea.top"/>
    ///		<Binding RelativeSource="{RelativeSource Self}" Path="ImageArea.right"/>
    ///		<Binding RelativeSource="{RelativeSource Self}" Path="ImageArea.bottom"/>
    ///		<Binding RelativeSource="{RelativeSource Self}" Path="ImageArea.left"/>
    ///		<!-- Constant value - inefficient, but still required -->
    ///		<Binding Source="400"/>
    ///	</Binding>
    /// The converter takes the area from the first 4 bindings. The last one is a constant amount,
    /// instead of a specific area property, to tell it the height when no converter parameter
    /// does.
    /// 
    /// We need the constant value in the one way binding because
    ///   a) WPF supports SetCurrentValue and this method is treated by the binding as a one way
    ///      binding, even though the Binding mode is set to two way.
    ///   b) In that one way binding, the "this" object has been resized, so the calculations
    ///      don't produce the original size (bounces around).
    ///   c) We could fix (a) by using a different method to refresh the bindings, but still can't fix (b)
    /// </summary>
    [ValueConversion(typeof(double[]), typeof(System.Windows.Rect))]
    public class RectConverter : IMultiValueConverter
    {
        /// <summary>
        /// Width in points (1/72 inch)
        /// </summary>
        public const float ThemeWidthUnitsPerInch = 72;

        /// <summary>
        /// Height in points (1/72 inch)
        /// </summary>
        public const float ThemeHeightUnitsPerInch = 72;

        /// <summary>
        /// When positive, used as the container height instead of the converter parameter.
        /// </summary>
        public static double ConversionParameter;


        /// <summary>
        /// Converts generic height to height appropriate for display in window
        /// </summary>
        public static double ThemeHeightToDiu(double themeHeight)
        {
            // Converts points to device independent units: 72 points is one inch, which is
            // DeviceIndependentUnitsPerInch units on screen.
            return themeHeight / ThemeHeightUnitsPerInch * FormatAwareCanvas.DeviceIndependentUnitsPerInch;
        }

        /// <summary>
        /// Converts generic width to width appropriate for display in window
        /// </summary>
        public static double ThemeWidthToDiu(double themeWidth)
        {
            return themeWidth / ThemeWidthUnitsPerInch * FormatAwareCanvas.DeviceIndependentUnitsPerInch;
        }

        /// <summary>
        /// Converts device independent units to theme width
        /// </summary>
        public static double DiuToThemeWidth(double widthDiu)
        {
            return widthDiu / FormatAwareCanvas.DeviceIndependentUnitsPerInch * ThemeWidthUnitsPerInch;
        }

        /// <summary>
        /// Converts device independent units to theme height
        /// </summary>
        public static double DiuToThemeHeight(double heightDiu)
        {
            return heightDiu / FormatAwareCanvas.DeviceIndependentUnitsPerInch * ThemeHeightUnitsPerInch;
        }

        /// <summary>
        /// Theme areas measure y upward from the bottom (top &gt; bottom), while WPF measures
        /// downward. So y is containerHeight - top and height is top - bottom, with containerHeight
        /// in points. Example: container 540, top 500, bottom 400, left 50, right 250 gives x 50, y
        /// 40, width 200, height 100 points before scaling.
        /// </summary>
        public static System.Windows.Rect Convert(double top, double right, double bottom, double left, double containerHeight)
        {
            try
            {
                return new Rect(ThemeWidthToDiu(left), ThemeHeightToDiu(containerHeight - top), ThemeWidthToDiu(right - left), ThemeHeightToDiu(top - bottom));
            }
            catch
            {
                // Rect throws on a negative width or height, that is, right < left or bottom >
                // top. Such an area becomes a zero-size rect at the origin.
                return new System.Windows.Rect();
            }
        }

        /// <summary>
        /// Inverse of Convert. Returns top, right, bottom, left in that order, which SetArea and
        /// the multi-binding order rely on.
        /// </summary>
        public static double[] ConvertBack(System.Windows.Rect rect, double containerHeight)
        {
            double top = containerHeight - DiuToThemeHeight(rect.Top);
            double right = DiuToThemeWidth(rect.Right);
            double bottom = containerHeight - DiuToThemeHeight(rect.Bottom);
            double left = DiuToThemeWidth(rect.Left);

            return new double[] { top, right, bottom, left };
        }

        /// <summary>
        /// Sets the area using device independent units. The height of the containing area is necessary to 
        /// complete the conversion from DiU to theme units.
        /// </summary>
        public static void SetArea(Area area, System.Windows.Rect rect, double containerHeight)
        {
            double[] values = ConvertBack(rect, containerHeight);
            area.top = values[0];
            area.right = values[1];
            area.bottom = values[2];
            area.left = values[3];
        }

        // set this to a positive number (fixed value) if you want the converters to ignore the values passed in
        private static double getContainerHeight(object parameter)
        {

            // This static override applies to every binding at once. A string parameter is parsed
            // with the invariant culture, so a XAML constant such as 400 reads the same in every
            // locale. Any other type throws ArgumentException, which Convert does not catch.
            if (ConversionParameter > 0)
                return ConversionParameter;

            if (parameter is double)
            {
                return (double)parameter;
            }
            else if (parameter is string)
            {
                return double.Parse((string)parameter, CultureInfo.InvariantCulture);
            }
            else
            {
                throw new System.ArgumentException("Parameter must be a double", "parameter");
            }

        }
        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {

            try
            {
                // Get the area properties from the first 4 bindings.
                double top = (double)values[0];
                double right = (double)values[1];
                double bottom = (double)values[2];
                double left = (double)values[3];

                // Without a converter parameter, the constant fifth binding gives the height.
                double containerHeight = getContainerHeight(parameter ?? (values.Length > 4 ? values[4] : null));

                return Convert(top, right, bottom, left, containerHeight);
            }
            catch (InvalidCastException)
            {
                // Unboxing needs each value to be a boxed double. Anything else, such as an unset
                // binding value, gives a zero-size rect.
                return new Rect();
            }
            
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            Rect rect = (Rect)value;
            double containerHeight = getContainerHeight(parameter);
            double[] values = ConvertBack(rect, containerHeight);

            // Only the four area bindings get values back; the constant height binding receives
            // none.
            object[] result = new object[4];

            for (int i = 0; i < 4; ++i)
            {
                result[i] = values[i];
            }

            return result;
        }

        #endregion
    }
}
