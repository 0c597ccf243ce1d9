/*
 * An Image that shows a System.Drawing.Icon. Whenever IconSource changes, the icon is converted to
 * a bitmap, encoded as PNG into a memory stream, and decoded into a WPF BitmapImage that becomes
 * the image's Source.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Markup;
using System.Security.Permissions;
using System.Drawing.Imaging;
using System.Windows.Media.Imaging;

namespace Utility.Wpf
{
    [ContentProperty("IconSource")]
    public class IconImage : Image
    {
        #region IconSource

        public static readonly 
            DependencyProperty IconSourceProperty =
            DependencyProperty.Register(
                "IconSource",
                typeof(System.Drawing.Icon),
                typeof(IconImage),
                new PropertyMetadata(new PropertyChangedCallback(IconSourceChanged))
            );

        [Description("IconSource"), Category("IconSource Category"), Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]     
        public System.Drawing.Icon IconSource
        {
            get { return (System.Drawing.Icon)GetValue(IconSourceProperty); }
            set { SetValue(IconSourceProperty, value); }
        }

        #region PropertyChangedCallback
        private static void IconSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            IconImage image = (IconImage)d;
            System.Drawing.Icon iconSource = (System.Drawing.Icon)e.NewValue;
            System.Drawing.Bitmap bitmap = iconSource.ToBitmap();

            MemoryStream memoryStream = new MemoryStream();
            bitmap.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Png);
            // The PNG bytes are already in the stream, so the GDI+ bitmap is no longer needed.
            bitmap.Dispose();
            BitmapImage bmpImage = new BitmapImage();
            bmpImage.BeginInit();
            // Saving leaves the stream at its end, so rewinding lets BitmapImage read the PNG from
            // the start.
            memoryStream.Seek(0, SeekOrigin.Begin);
            bmpImage.StreamSource = memoryStream;
            // EndInit decodes from the stream that was set between BeginInit and EndInit.
            bmpImage.EndInit();
            image.Source = bmpImage;
        }
        #endregion
        #endregion
    }
}
