using Maui.BindableProperty.Generator.Core;
using Bririvo.Mobile.GALDEVAN.Pages.Base;

namespace Bririvo.Mobile.GALDEVAN.Controls;

/// <summary>
/// Список страницы: знает о событиях страницы (<see cref="AppPageBase.PageEvent"/>) и при
/// возвращении на страницу снимает выбор пункта, чтобы его можно было выбрать снова.
/// </summary>
public partial class AppCollectionView : CollectionView
{
    [AutoBindable(OnChanged = nameof(ResetSelection))]
    private AppPageBase.EventName _pageEvent;

    private void ResetSelection()
    {
        if (PageEvent == AppPageBase.EventName.Appearing)
        {
            SelectedItem = null;
        }
    }
}
