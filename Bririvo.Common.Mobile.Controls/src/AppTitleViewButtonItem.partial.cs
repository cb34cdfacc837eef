/*
 * Observable state for one title-view button: each [ObservableProperty] field becomes a generated
 * property that raises change notifications.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Bririvo.Common.Mobile.Controls
{
	public partial class AppTitleViewButtonItem : ObservableObject
	{
		[ObservableProperty]
		private string _key;

		[ObservableProperty]
		private int _sorting;

		[ObservableProperty]
		private bool _isSelected;

		[ObservableProperty]
		private bool _isVisible = true;

		[ObservableProperty]
		private string _iconGlyph;

		[ObservableProperty]
		private Microsoft.Maui.Controls.Style _style;

		/// <summary>
		/// The callback receives the item itself, so one handler can serve several buttons.
		/// </summary>
		[ObservableProperty]
		private System.Action<AppTitleViewButtonItem> _onClick;

		[ObservableProperty]
		private AppTitleViewButtonIdiom _idiom;
	}
}
