/*
 * Keeps every loaded record in _items and rebuilds DataItems from it whenever Data, SearchText or
 * a later portion changes, filtering with IsFilteredItem and shaping with CreateDataItems. With a
 * threshold above zero the first request asks for that many records, and LoadMoreCommand appends
 * further portions from where _items ends until a short portion arrives. ShowEmptyText is
 * recomputed after each rebuild, when EmptyText changes and when the load status changes.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Maui.BindableProperty.Generator.Core;

namespace Bririvo.Mobile.GALDEVAN.Pages.Base;

/// <summary>
/// Страница списка: данные из <see cref="AppDataPageBase.Data"/> (или порциями по
/// <see cref="RetrieveDataAsync(int, int, bool)"/>) фильтруются по <see cref="AppPageBase.SearchText"/>
/// и отдаются списку в <see cref="DataItems"/>; выбор пункта ведёт на <see cref="GetSelectedItemRoute"/>.
/// </summary>
public partial class AppListPage : AppDataPageBase
{
    [AutoBindable]
    private IEnumerable<object> _dataItems;

    [AutoBindable]
    private ICommand _loadMoreCommand;

    [AutoBindable(OnChanged = nameof(UpdateShowEmptyText))]
    private string _emptyText;

    [AutoBindable]
    private bool _showEmptyText;

    /// <summary>
    /// Portion size; zero or less means one request returns everything and LoadMoreCommand does
    /// nothing.
    /// </summary>
    private readonly int _loadedThreshold;
    private readonly List<object> _items = [];
    private bool _isLoadingMore;
    private bool _isAllLoaded;

    public AppListPage() : this(true)
    {
    }

    public AppListPage(bool withRefresh) : this(withRefresh, 0)
    {
    }

    /// <param name="withRefresh">Разрешить обновление списка.</param>
    /// <param name="loadedThreshold">Размер порции при загрузке частями; 0 - всё сразу.</param>
    public AppListPage(bool withRefresh, int loadedThreshold)
    {
        _loadedThreshold = loadedThreshold;
        RefreshEnabled = withRefresh;

        App.Current.Resources.TryGetValue("AppListPageControlTemplate", out var template);
        ControlTemplate = (ControlTemplate)template;

        LoadMoreCommand = new Command(async () => await LoadMoreAsync());
    }

    protected override Task<object> RetrieveDataAsync(bool refresh)
    {
        return RetrieveDataAsync(0, _loadedThreshold, refresh);
    }

    /// <summary>
    /// Получить порцию данных.
    /// </summary>
    protected virtual Task<object> RetrieveDataAsync(int skip, int take, bool refresh)
    {
        return Task.FromResult<object>(null);
    }

    /// <summary>
    /// Пункты списка из отфильтрованных данных (например, группы).
    /// </summary>
    protected virtual IEnumerable<object> CreateDataItems(IEnumerable<object> filtered)
    {
        // ToList turns the lazy filter into a snapshot, so DataItems does not shift when _items
        // grows later.
        return filtered.ToList();
    }

    protected virtual bool IsFilteredItem(object item)
    {
        return true;
    }

    protected virtual string GetSelectedItemRoute(object selectedItem)
    {
        return null;
    }

    protected override async Task NavigateAsync(object obj)
    {
        // Nothing happens when the item is null or a subclass gives no route.
        var route = obj is null ? null : GetSelectedItemRoute(obj);
        if (route is not null)
        {
            await Shell.Current.GoToAsync(route);
        }
    }

    protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        base.OnPropertyChanged(propertyName);

        if (propertyName == nameof(Data))
        {
            _items.Clear();
            if (Data is IEnumerable data)
            {
                _items.AddRange(data.Cast<object>());
            }

            // A portion shorter than the threshold ends paging: with a threshold of 20, a first
            // page of 20 allows more, while a page of 7 does not.
            _isAllLoaded = _loadedThreshold <= 0 || _items.Count < _loadedThreshold;
            UpdateDataItems();
        }
        else if (propertyName == nameof(SearchText))
        {
            UpdateDataItems();
        }
        else if (propertyName == nameof(LoadDataStatus))
        {
            UpdateShowEmptyText();
        }
    }

    private void UpdateDataItems()
    {
        DataItems = CreateDataItems(_items.Where(IsFilteredItem));
        UpdateShowEmptyText();
    }

    private void UpdateShowEmptyText()
    {
        // The empty text shows only after a successful load that left no items, including when the
        // search filters all of them out.
        ShowEmptyText = !string.IsNullOrEmpty(EmptyText) &&
            LoadDataStatus == LoadDataStatusName.Success &&
            DataItems?.Any() != true;
    }

    private async Task LoadMoreAsync()
    {
        // Skips while paging is done, another portion or a full reload is running, or nothing has
        // loaded yet.
        if (_isAllLoaded || _isLoadingMore || IsLoading || Data is null)
        {
            return;
        }

        _isLoadingMore = true;
        try
        {
            // Asks for the next portion from the current count: after 20 records, skip 20 and take
            // 20.
            var data = await RetrieveDataAsync(_items.Count, _loadedThreshold, false);
            var more = (data as IEnumerable)?.Cast<object>().ToList() ?? [];

            // The append and rebuild run on the main thread, since DataItems feeds the bound list.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                _items.AddRange(more);
                _isAllLoaded = more.Count < _loadedThreshold;
                UpdateDataItems();
            });
        }
        finally
        {
            // Cleared in finally so a failed request does not block further loading.
            _isLoadingMore = false;
        }
    }
}
