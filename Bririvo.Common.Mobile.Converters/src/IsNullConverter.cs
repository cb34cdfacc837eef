/*
 * Reports whether the bound value is null, or with IsNotNull set whether it is not: null with
 * IsNotNull true gives true != true, so false.
 */
using System.Globalization;
using Microsoft.Maui.Controls;

namespace Bririvo.Common.Mobile.Converters;

public class IsNullConverter : IValueConverter
{
	public bool IsNotNull { get; set; }

	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		=> (value == null) != IsNotNull;

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		=> throw new NotImplementedException();
}
