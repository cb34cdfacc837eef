/*
 * Lays out icon buttons in a wrapping flex grid with a column count and styles exposed as bindable
 * properties, and tracks a single selected item. Select clears the previous item's flag before
 * marking the new one and notifying the optional command.
 */
using CommunityToolkit.Mvvm.Input;
using Maui.BindableProperty.Generator.Core;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;
using System.Runtime.CompilerServices;
using Math = System.Math;

namespace Bririvo.Common.Mobile.Controls
{
	public partial class AppIconButtonCollection : FlexLayout
	{
		[AutoBindable]
		private int _columns;

		[AutoBindable]
		private Style _borderStyle;

		[AutoBindable]
		private Style _layoutStyle;

		[AutoBindable]
		private Style _iconStyle;

		[AutoBindable]
		private Style _titleStyle;

		[AutoBindable]
		private Style _badgeBorderStyle;

		[AutoBindable]
		private Style _badgeLabelStyle;

		[AutoBindable]
		private IRelayCommand<AppIconButtonCollectionItem> _selectionChangedCommand;

		private AppIconButtonCollectionItem _selectedItem;

		[RelayCommand]
		public void Select(AppIconButtonCollectionItem obj)
		{
			// Clearing first leaves at most one item flagged as selected through this control.
			ResetSelection();
			_selectedItem = obj;
			_selectedItem.IsSelected = true;
			SelectionChangedCommand?.Execute(_selectedItem);
		}

		/// <summary>
		/// A relative fraction of the row per item; Columns 3 gives 1/3 rounded to 0.3333, and
		/// Columns 0 or below falls back to 1.
		/// </summary>
		public FlexBasis FlexBasis => new ((float)Math.Round(1m / Math.Max(Columns, 1), 4), true);

		protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
 			base.OnPropertyChanged(propertyName);
			// FlexBasis is computed from Columns, so its change is raised here for bindings to
			// refresh.
			if (propertyName == nameof(Columns))
				OnPropertyChanged(nameof(FlexBasis));
		}
		
		public void ResetSelection()
		{
			if (_selectedItem is not null)
			{
				_selectedItem.IsSelected = false;
				_selectedItem = null;
			}
		}
	}
}
