using Maui.BindableProperty.Generator.Core;

namespace Bririvo.Common.Mobile.Controls;

/// <summary>
/// A flyout item with an icon glyph and a badge; the styles are those that
/// Common_AppShellItemTemplate applies in its Normal and Selected states.
/// </summary>
public partial class AppFlyoutItem : FlyoutItem
{
	[AutoBindable]
	private string _iconGlyph;

	[AutoBindable]
	private Color _iconColor;

	[AutoBindable]
	private Color _textColor;

	[AutoBindable]
	private bool _brandIcon;

	[AutoBindable]
	private string _badgeText;

	[AutoBindable]
	private bool _badgeIsVisible;

	[AutoBindable]
	private Style _itemStyle;

	[AutoBindable]
	private Style _iconStyle;

	[AutoBindable]
	private Style _titleStyle;

	[AutoBindable]
	private Style _badgeBorderStyle;

	[AutoBindable]
	private Style _badgeTextStyle;

	[AutoBindable]
	private Style _selectedItemStyle;

	[AutoBindable]
	private Style _selectedIconStyle;

	[AutoBindable]
	private Style _selectedTitleStyle;

	[AutoBindable]
	private Style _selectedBadgeBorderStyle;

	[AutoBindable]
	private Style _selectedBadgeTextStyle;
}
