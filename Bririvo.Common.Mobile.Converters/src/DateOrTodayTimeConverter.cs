/*
 * Shows a DateTime as its short time when it falls on today's date and as its short date
 * otherwise, and any other value gives null.
 */
using System.Globalization;
using Microsoft.Maui.Controls;

namespace Bririvo.Common.Mobile.Converters;

public class DateOrTodayTimeConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		if (value is not DateTime dateTime)
			return null;
		
		// Interpolation formats with the current culture, not with the culture argument.
		return dateTime.Date == DateTime.Now.Date
			? $"{dateTime:t}"
			: $"{dateTime:d}";
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		=> throw new NotImplementedException();
}
