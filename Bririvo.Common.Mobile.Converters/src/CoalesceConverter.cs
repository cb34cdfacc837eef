/*
 * Yields the first non-null bound value; an empty or null array, or all values null, gives null.
 * Back conversion throws.
 */
using System.Globalization;
using Microsoft.Maui.Controls;

namespace Bririvo.Common.Mobile.Converters;

public class CoalesceConverter : IMultiValueConverter
{
	public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		=> values?.FirstOrDefault(o => o != null);

	public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		=> throw new NotImplementedException();
}
