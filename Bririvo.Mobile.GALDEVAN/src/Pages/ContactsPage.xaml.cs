/*
 * Supplies the contacts page with the default phone groups from the settings service and handles
 * its navigation commands. "Map" opens a route in the first available of a navigator app, a maps
 * app or a web map, and "Transport" moves to the transport contacts route.
 */
namespace Bririvo.Mobile.GALDEVAN.Pages;

using Bririvo.Services.Settings.Mobile.GALDEVAN;

public partial class ContactsPage
{
    public ContactsPage()
    {
        this.InitializeComponent();
    }

    /// <summary>
    /// The refresh flag does not change anything here; the same settings call runs whether or not a
    /// refresh is asked for.
    /// </summary>
    protected override async Task<object> RetrieveDataAsync(bool refresh) => await this.SettingService.GetDefaultPhoneGroupsAsync();

    protected override async Task NavigateAsync(object obj)
    {
        switch (obj as string)
        {
            case "Map":
                string urlByYandexMapPro = "yandexnavi://build_route_on_map?lat_to=55.000000&lon_to=37.000000";
                // Each fallback is tried only when the previous scheme cannot be opened; if none
                // can, the command does nothing.
                if (await Launcher.Default.CanOpenAsync("yandexnavi://"))
                {
                    await Launcher.Default.OpenAsync(urlByYandexMapPro);
                }
                else
                {
                    string urlByYandexMap = "yandexmaps://maps.yandex.ru/?rtext=~55.000000,37.000000&rtt=auto";
                    if (await Launcher.Default.CanOpenAsync("yandexmaps://"))
                    {
                        await Launcher.Default.OpenAsync(urlByYandexMap);
                    }
                    else
                    {
                        string urlByYandexMapShare = "https://yandex.ru/maps/?rtext=~55.000000,37.000000&rtt=auto";
                        if (await Launcher.Default.CanOpenAsync(urlByYandexMapShare))
                        {
                            await Launcher.Default.OpenAsync(urlByYandexMapShare);
                        }
                    }
                }

                break;
            case "Transport":
                await Shell.Current.GoToAsync("contactsTransport");
                break;
            default:
                break;
        }
    }
}
