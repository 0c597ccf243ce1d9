/*
 * A MultiBinding that is declared by listing items under Strings. Whenever that collection
 * changes, the Bindings are rebuilt in order from the items that are bindings. The converter joins
 * their current values with no separator and skips nulls.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Data;
using System.Collections.Specialized;
using System.Text;
using System.Windows.Markup;

namespace Utility.Wpf
{
    [ContentProperty("Strings")]
    public class StringJoiner : MultiBinding
    {
		private Collection<object> strings;

		public StringJoiner()
		{
			ObservableCollection<object> oc = new ObservableCollection<object>();
			oc.CollectionChanged += oc_CollectionChanged;
			strings = oc;
			Converter = new StringJoinMultiValueConverter();
		}

		public Collection<object> Strings
		{
			get // must be read-only 
			{
				return strings;
			}
		}

		public class StringJoinMultiValueConverter : IMultiValueConverter
		{
			public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
			{
				StringBuilder stringBuilder = new StringBuilder();
				// The values "a", null and 3 give "a3".
				foreach (object value in values)
				{
					// Check for null values and do not include them
					if (value != null)
						stringBuilder.Append(value.ToString());
				}
				return stringBuilder.ToString();
			}

			public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
			{
				// Only one-way use works, because converting back always throws.
				throw new System.NotSupportedException();
			}
		}

		private void oc_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Clearing first keeps Bindings an exact copy of the binding items in Strings. Other
			// items are skipped.
			Bindings.Clear();
			foreach (object o in Strings)
			{
				if (o is BindingBase)
				{
					Bindings.Add((BindingBase)o);
				}
			}
		}
    }
}
