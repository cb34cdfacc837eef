/*
 * Wraps a bound byte array as a MAUI ImageSource, and anything else gives null.
 */
using System.Globalization;
using Microsoft.Maui.Controls;

namespace Bririvo.Common.Mobile.Converters;

public class ImageSourceFromBytesConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		if (value == null || value is not byte[] bytes)
			return null;

		// The factory builds a fresh MemoryStream over the same array on each call, so the image
		// can be loaded more than once.
		return ImageSource.FromStream(() => new MemoryStream(bytes));
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		=> throw new NotImplementedException();
}
