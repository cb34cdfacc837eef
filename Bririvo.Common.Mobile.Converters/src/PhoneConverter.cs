/*
 * Displays a string as a phone number by parsing it into PhoneNumber, showing readable text when
 * it is valid and its raw text otherwise, while non-strings give null.
 */
using System.Globalization;
using Microsoft.Maui.Controls;

namespace Bririvo.Common.Mobile.Converters;

public class PhoneConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		if (value is not string valueString)
			return null;

		PhoneNumber phone = new(valueString);
		return phone.IsValid ? phone.ToReadableString(false) : phone.Raw;
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		=> throw new NotImplementedException();
}
