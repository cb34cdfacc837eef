using System.Globalization;
using Maui.BindableProperty.Generator.Core;

namespace Bririvo.Common.Mobile.Controls;

/// <summary>
/// The title shows unless the search field is open.
/// </summary>
public class AppTitleViewTitleVisibleConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		=> value is not AppTitleViewSearchState.Expanded;

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		=> throw new NotImplementedException();
}

/// <summary>
/// The search entry shows only while the search field is open.
/// </summary>
public class AppTitleViewEntryVisibleConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		=> value is AppTitleViewSearchState.Expanded;

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		=> throw new NotImplementedException();
}

/// <summary>
/// The style of a toolbar button from its IsSelected flag.
/// </summary>
public partial class AppTitleViewSelectedStyleConverter : BindableObject, IValueConverter
{
	[AutoBindable]
	private Style _defaultStyle;

	[AutoBindable]
	private Style _selectedStyle;

	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		=> value is true ? SelectedStyle : DefaultStyle;

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		=> throw new NotImplementedException();
}
