/*
 * Maps a MessageBoxImage to a System.Drawing system icon and wraps that icon in an IconImage, so a
 * WPF binding can show it. Only the Convert direction is implemented. The IValueConverter entry
 * point casts the bound value and returns null when the value cannot be read as a MessageBoxImage.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Drawing;
using Utility.Wpf;

namespace Utility.Dialog
{
    public class MessageBoxImageConverter : IValueConverter
    {
		public static Icon GetIcon(MessageBoxImage messageBoxImage)
		{
			switch(messageBoxImage)
			{
			case MessageBoxImage.Error: return SystemIcons.Error;
			case MessageBoxImage.Question: return SystemIcons.Question;
			case MessageBoxImage.Warning: return SystemIcons.Warning;
			case MessageBoxImage.Information: return SystemIcons.Information;
			// Asterisk, Hand, Stop and Exclamation share the values above; None and any other value give no icon, so the image is empty.
			case MessageBoxImage.None:
				return null;
			default:
				return null;
			}
		}
		/// <summary>
		/// With Stretch.None the icon is drawn at its own size rather than being scaled to the
		/// space it is given.
		/// </summary>
		public static System.Windows.Controls.Image Convert(MessageBoxImage value)
		{
			return new IconImage(){Stretch = Stretch.None, IconSource = GetIcon(value)};
		}
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
			try
			{
				// A value that cannot be unboxed as MessageBoxImage throws InvalidCastException,
				// which is caught so that the binding gets null.
				return Convert((MessageBoxImage)value);
			}
			catch(InvalidCastException)
			{
				return null;
			}
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();            
        }
    }
}
