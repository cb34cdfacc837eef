/*
 * Formats a nullable DateTime as relative text when it falls before a cutoff PrettyDays days past
 * today, and as day-and-month text from the cutoff on.
 */
using System.Globalization;
using Microsoft.Maui.Controls;
using Bririvo.Common.Extensions;

namespace Bririvo.Common.Mobile.Converters;

public class PrettyDateConverter : IValueConverter
{
	public int PrettyDays { get; set; } = 5;
	public bool ShowTime { get; set; }
	public bool ShowTodayTime { get; set; }

	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		// Null gives null, and a boxed value that is not a DateTime makes this cast throw.
		DateTime? date = (DateTime?)value;
		if (date == null)
			return null;

		DateTime? dateOld = date;
		DateTime prettyDate = DateTime.Now.Date.AddDays(PrettyDays);
		// With PrettyDays 5 on 10 March, the cutoff is 15 March 00:00, so 15 March 09:00 takes
		// this branch, and Trim drops the trailing space when ShowTime is off.
		if (!(dateOld < prettyDate))
			return $"{date.Value:d MMMM} {(ShowTime ? date.Value.ToString("в HH:mm") : null)}".Trim();

		return date.Value.GetPrettyDateDifference(ShowTime, ShowTodayTime);
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		=> throw new NotImplementedException();
}
