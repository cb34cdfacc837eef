/*
 * A title bar that shows title and subtitle text, toolbar buttons and a search entry whose
 * SearchState moves between expanded and collapsed. Reaching Expanded focuses the entry and
 * reaching Collapsed clears SearchText. The entry is looked up from the control template, so
 * focusing needs the template applied first.
 */
using CommunityToolkit.Mvvm.Input;
using Maui.BindableProperty.Generator.Core;
using System.Windows.Input;

namespace Bririvo.Common.Mobile.Controls;

public partial class AppTitleView : ContentView
{
	[AutoBindable(DefaultValue = "AppTitleViewSearchState.Disabled")]
    private AppTitleViewSearchState _searchState;

	[AutoBindable]
	private string _titleText;

	[AutoBindable]
	private string _subtitleText;

	[AutoBindable]
	private string _searchTitleText;

	[AutoBindable]
	private string _searchText;

	[AutoBindable]
	private string _searchPlaceholder;

	[AutoBindable]
	private ICommand _searchCommand;

	[AutoBindable]
	private Style _titleStyle;

	[AutoBindable]
	private Style _subtitleStyle;

	[AutoBindable]
	private Style _searchTitleStyle;

	[AutoBindable]
	private Style _entryStyle;

	[AutoBindable]
	private Style _expandSearchStyle;

	[AutoBindable]
	private Style _collapseSearchStyle;

	[AutoBindable]
	private Style _buttonStyle;

	[AutoBindable]
	private Style _selectedButtonStyle;

	[AutoBindable]
	private ObservableRangeCollection<AppTitleViewButtonItem> _toolbarButtons;

	private View _entry;


	[RelayCommand]
	public void ExpandSearch()
	{
		SearchState = AppTitleViewSearchState.Expanded;
	}


	[RelayCommand]
	public void CollapseSearch()
	{
		// With text present this clears it and refocuses the entry, and only a call with empty
		// text collapses the search.
		if (string.IsNullOrEmpty(SearchText))
		{
			SearchState = AppTitleViewSearchState.Collapsed;
        }
		else
		{
			SearchText = null;
			_entry.Focus();
		}        
	}

    protected override void OnApplyTemplate()
    {
        base.OnApplyTemplate();

        _entry = (View)GetTemplateChild("entry");
    }


    protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? propertyName = null)
	{
		base.OnPropertyChanged(propertyName);

		if (propertyName == nameof(SearchState))
		{
			if (SearchState == AppTitleViewSearchState.Expanded)
			{
				// Focus is queued on the main thread rather than run inside the property-change
				// callback.
				MainThread.BeginInvokeOnMainThread(() => _entry.Focus());
			}
			else if (SearchState == AppTitleViewSearchState.Collapsed)
			{
				SearchText = null;
			}
		}
	}

	public AppTitleView()
    {
        // The control is its own binding context, so the XAML binds straight to these bindable
        // properties.
        BindingContext = this;
		InitializeComponent();
    }


	private void ToolbarButton_Clicked(object sender, EventArgs e)
	{
		var button = (AppIconButton)sender;
		var item = (AppTitleViewButtonItem)button.BindingContext;

		try
		{
			// The button stays disabled while OnClick runs, and it is re-enabled in finally even
			// when the handler throws.
			button.IsEnabled = false;
			item.OnClick?.Invoke(item);
        }
		catch
		{
        } 
		finally
		{
			button.IsEnabled = true;
        }
	}
}
