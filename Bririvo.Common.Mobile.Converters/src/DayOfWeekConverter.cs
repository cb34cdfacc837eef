/*
 * Turns a DayOfWeek into its full day name in the converter's culture argument; any value that is
 * not a DayOfWeek, null included, gives null.
 */
using System.Globalization;
using Microsoft.Maui.Controls;

namespace Bririvo.Common.Mobile.Converters;

public class DayOfWeekConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		if (value is not DayOfWeek dayOfWeek)
			return null;

		return culture.DateTimeFormat.GetDayName(dayOfWeek);
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		=> throw new NotImplementedException();
}
