using System.Globalization;
using Microsoft.Maui.Controls;
using Bririvo.Common.Extensions;

namespace Bririvo.Common.Mobile.Converters;

/// <summary>
/// A number with the noun in its Russian plural form: Text for one ("день"), Texta for a few
/// ("дня"), Textov for many ("дней").
/// </summary>
public class TextCaseConverter : IValueConverter
{
	public string Text { get; set; }
	public string Texta { get; set; }
	public string Textov { get; set; }

	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		if (value is not int number)
			return null;

		return $"{number} {number.Case(Text, Texta, Textov)}";
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		=> throw new NotImplementedException();
}
