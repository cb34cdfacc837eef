/*
 * Formats a bound DateTime as age text through GetAgeText, and any value that is not a DateTime
 * gives null.
 */
using System.Globalization;
using Microsoft.Maui.Controls;
using Bririvo.Common.Extensions;

namespace Bririvo.Common.Mobile.Converters;

public class AgeTextConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		if (value is not DateTime dateTime)
			return null;

		// The reference point is midnight today unless a DateTime parameter is given, which is
		// then used as is, time part included.
		DateTime relative = DateTime.Now.Date;
		if (parameter != null && parameter is DateTime parameterDateTime)
			relative = parameterDateTime;

		return dateTime.GetAgeText(relative);
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		=> throw new NotImplementedException();
}
