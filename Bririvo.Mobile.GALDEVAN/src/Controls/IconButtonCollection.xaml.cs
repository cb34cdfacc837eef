/*
 * Shows a grid of icon button items in a flex layout and tracks at most one selected item. Items
 * are added as XAML content, and the visible ones are bound into the layout by UpdateItems, which
 * runs when called or when the page load status becomes Success. SelectCommand moves the selection
 * and passes the chosen item to SelectionChangedCommand. Selection is cleared when the page event
 * becomes Appearing.
 */
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Maui.BindableProperty.Generator.Core;
using Microsoft.Maui.Layouts;
using Bririvo.Mobile.GALDEVAN.Pages.Base;

namespace Bririvo.Mobile.GALDEVAN.Controls;

[ContentProperty(nameof(Items))]
public partial class IconButtonCollection : ContentView
{
    [AutoBindable]
    private int _columns;
    [AutoBindable]
    private Color _itemIconColor;
    [AutoBindable]
    private double _itemIconFontSize;
    [AutoBindable]
    private Color _itemTitleColor;
    [AutoBindable]
    private double _itemTitleFontSize;
    [AutoBindable]
    private LineBreakMode _itemTitleLineBreakMode;
    [AutoBindable]
    private AppPageBase.EventName _pageEvent;
    [AutoBindable(OnChanged = nameof(AutoUpdateItems))]
    private AppDataPageBase.LoadDataStatusName _pageLoadDataStatus;
    [AutoBindable]
    private ICommand _selectCommand;
    [AutoBindable]
    private ICommand _selectionChangedCommand;
    /// <summary>
    /// Computed on the first FlexBasis read and then reused, so later Columns changes do not alter
    /// it.
    /// </summary>
    private FlexBasis? _flexBasis;
    private IconButtonCollectionItem _selectedItem;

    public List<IconButtonCollectionItem> Items { get; } = [];

    public IconButtonCollection()
    {
        Columns = 3;
        ItemIconFontSize = 24;
        ItemTitleFontSize = 15;
        ItemTitleLineBreakMode = LineBreakMode.TailTruncation;

        // Clearing the old item first keeps only one item selected. The parameter must be an
        // IconButtonCollectionItem, or the cast throws.
        SelectCommand = new Command(obj =>
        {
            ResetSelection();
            _selectedItem = (IconButtonCollectionItem)obj;
            _selectedItem.IsSelected = true;
            SelectionChangedCommand?.Execute(_selectedItem);
        });

        InitializeComponent();
    }

    public FlexBasis FlexBasis
    {
        get
        {
            if (!_flexBasis.HasValue)
            {
                // Columns 3 gives 1/3, rounded to a relative basis of 0.3333.
                decimal value = 1.0m / Columns;
                _flexBasis = new FlexBasis((float)Math.Round(value, 4), true);
            }

            return _flexBasis.Value;
        }
    }

    public void UpdateItems()
    {
        // Binds a snapshot list, so changes to Items or IsVisible appear only after another call.
        BindableLayout.SetItemsSource(layout, Items.Where(o => o.IsVisible).ToList());
    }

    private void AutoUpdateItems()
    {
        if (PageLoadDataStatus == AppDataPageBase.LoadDataStatusName.Success)
        {
            UpdateItems();
        }
    }

    public void ResetSelection()
    {
        if (_selectedItem is not null)
        {
            _selectedItem.IsSelected = false;
            _selectedItem = null;
        }
    }

    protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        base.OnPropertyChanged(propertyName);

        if (propertyName == nameof(PageEvent) && PageEvent == AppPageBase.EventName.Appearing)
        {
            ResetSelection();
        }
    }
}
