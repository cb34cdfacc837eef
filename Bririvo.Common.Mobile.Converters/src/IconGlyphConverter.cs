using System.Globalization;
using Microsoft.Maui.Controls;
using Bririvo.Common.Extensions;

namespace Bririvo.Common.Mobile.Converters;

/// <summary>
/// The glyph of an icon named by its CSS class ("fas fa-heart-pulse", "fab fa-vk"): the app's
/// string resource of that name ("HeartPulseIconGlyph", "Brands_VkIconGlyph").
/// </summary>
public class IconGlyphConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		if (value is not string cssClass)
			return null;

		string[] classes = cssClass.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string icon = classes.LastOrDefault(o => o.StartsWith("fa-"));
		if (icon == null)
			return null;

		string key = (classes.Contains("fab") || classes.Contains("fa-brands") ? "Brands_" : null)
			+ string.Concat(icon.Substring(3).Split('-').Select(o => o.Capitalize(false)))
			+ "IconGlyph";

		return Application.Current?.Resources.TryGetValue(key, out object glyph) == true ? glyph : null;
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		=> throw new NotImplementedException();
}
