using Bririvo.Common;
using Bririvo.Common.Services;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using Bririvo.Services.Data.Mobile;
using Bririvo.Services.Device.Mobile;
using Bririvo.Services.Net.Mobile;
using Bririvo.Services.Settings.Mobile;
using Bririvo.Services.Users.Mobile;

namespace Bririvo.Mobile.GALDEVAN.Pages;

[AuthorizePatient(AllowDemoMode = false)]
public class NotificationListPage : AppListPage
{
    public NotificationListPage() : base(true, 50)
    {
        Title = "Уведомления";
        EmptyText = "Уведомления не найдены";

        Content = new Controls.NotificationList
        {
            RemainingItemsThreshold = 5
        };
    }

    /// <summary>
    /// The unread check only applies to the first page when no refresh is already requested.
    /// </summary>
    protected override async Task<object?> RetrieveDataAsync(int skip, int take, bool refresh)
    {
        // Для рефреша проверяем есть ли непрочитанные оповещения
        if (skip == 0 && !refresh)
            refresh |= await UserService.GetUnviewedPushExistsAsync(DeviceService.PushAppName);

        // A null response gives null data, which is returned unchanged.
        var res = await DataService.Push.GetPushMessageSendings(DeviceService.PushAppName, skip, take, refresh);
        var data = res?.Data;

        // Max throws on an empty sequence, so the check guards it. Only the first page, the
        // newest, records its latest send time.
        if (skip == 0 && data?.Any() == true)
            await UserService.SetLastViewedPushDateAsync(data.Max(o => o.Sent), true);

        return data;
    }
}
