/*
 * A header control that binds to itself and exposes a toggle command, which either expands the
 * search entry and focuses it or collapses it and clears the search text.
 */
using System.Windows.Input;
using Maui.BindableProperty.Generator.Core;

namespace Bririvo.Mobile.GALDEVAN.Controls;

public partial class TitleView : ContentView
{
	public const string STATE_COLLAPSED	= "Collapsed";
	public const string STATE_EXPANDED	= "Expanded";
	
	public TitleView()
	{
		InitializeComponent();

		BindingContext = this;
		ToggleCommand = new Command((obj) =>
		{
			// The command parameter must be the string "True" or "False", in any letter case; any
			// other value makes bool.Parse throw.
			bool expanded = bool.Parse((string)obj);
			IsExpanded = expanded;

			if (expanded)
			{
				entry.Focus();
			}
			else
			{
				SearchText = null;
			}
		});
	}

	[AutoBindable(DefaultValue = "STATE_COLLAPSED")]
	private string _currentState; //	COLLAPSED

	[AutoBindable]
	private string _title;
	[AutoBindable]
	private SearchBoxVisibility _searchVisibility;
	[AutoBindable]
	private string _searchText;
	[AutoBindable]
	private string _searchPlaceholder;
	[AutoBindable]
	private bool _isExpanded;
	[AutoBindable]
	private ICommand _toggleCommand;
}
