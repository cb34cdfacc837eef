/*
 * Renders a nullable long byte count as file size text via GetFileSizeText, returning null for
 * null.
 */
using System.Globalization;
using Microsoft.Maui.Controls;
using Bririvo.Common.Extensions;

namespace Bririvo.Common.Mobile.Converters;

public class FileSizeConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		// This unboxing cast throws InvalidCastException for a boxed int or any other value that
		// is not a long.
		long? length = (long?)value;
		if (!length.HasValue)
			return null;

		return length.Value.GetFileSizeText();
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		=> throw new NotImplementedException();
}
