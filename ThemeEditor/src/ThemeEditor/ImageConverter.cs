using System;
using System.Globalization;
using System.Windows.Data;
using ThemeDataSources;
using System.Windows.Media.Imaging;
using System.Windows.Media;

namespace ThemeEditor
{
    /// <summary>
    /// Converts a string file name to and from an Image, using an IDataSource to find the 
    /// actual image
    /// </summary>
    [ValueConversion(typeof(string), typeof(ImageSource))]
    public class ImageConverter : IValueConverter
    {
        public IDataSource DataSource { get; set; }

        public ImageConverter(): base()
        {

        }

        public ImageConverter(IDataSource dataSource)
        {
            this.DataSource = dataSource;
        }
        
        public ImageSource Convert(string fileName)
        {
            return Convert(fileName, this.DataSource);
        }

        /// <summary>
        /// Returns null for a null file name, a null data source or any load failure, so the bound
        /// image is simply empty.
        /// </summary>
        public static ImageSource Convert(string fileName, IDataSource dataSource)
        {
            if (fileName == null)
                return null;

            if (dataSource == null)
                return null;
            
            BitmapImage image = new BitmapImage();

            // A non-null item name means the data source holds the file, so it is read from the
            // store's stream. Otherwise fileName is used as a URI.
            string itemName = dataSource.ItemName(fileName);
            if (itemName != null)
            {
                try
                {
                    image.BeginInit();
                    image.CacheOption = BitmapCacheOption.OnLoad; // This allows it to release the file and allow it to be deleted later
                    image.StreamSource = dataSource.GetItem(itemName, false);
                    image.EndInit();
                }
                catch (System.Exception) {
                    return null;

                }

            }
            else
            {
                try
                {
                    // new Uri needs an absolute path or URI. A relative name throws and yields
                    // null.
                    image = new BitmapImage(new Uri(fileName));
                }
                catch
                {
                    return null;
                }
            }



            return image;
        }

        public string ConvertBack(ImageSource source)
        {
            return ConvertBack(source, this.DataSource);
        }

        public static string ConvertBack(ImageSource source, IDataSource dataSource)
        {
            // An image read from the data source has no UriSource; its file stream names the
            // file instead. A null image, or one with neither, gives no name.
            BitmapImage bitmap = source as BitmapImage;
            if (bitmap == null) return null;
            string fileName = bitmap.UriSource != null ? bitmap.UriSource.LocalPath : (bitmap.StreamSource as System.IO.FileStream)?.Name;
            if (fileName == null) return null;
            string itemName = dataSource.ItemName(fileName);
            if (itemName != null)
                return itemName;
            return fileName; // This won't work, but is better than nothing.
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // A non-string value becomes a null file name and therefore a null image.
                return Convert(value as string);
            }
            catch (System.InvalidOperationException)
            {
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ConvertBack(value as ImageSource);
        }
    }
}
