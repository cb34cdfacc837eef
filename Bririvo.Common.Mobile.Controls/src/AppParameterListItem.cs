using CommunityToolkit.Mvvm.ComponentModel;

namespace Bririvo.Common.Mobile.Controls;

/// <summary>
/// One parameter of an <see cref="AppParameterList"/>: a title, its text, and whether it is
/// checked for the clipboard.
/// </summary>
public partial class AppParameterListItem : ObservableObject
{
	public string Title { get; set; }

	public string Text { get; set; }

	[ObservableProperty]
	private bool _isChecked;
}
