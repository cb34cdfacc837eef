/*
 * Home page that reacts to string commands passed to NavigateAsync. Four commands open the pay
 * page in different ways: in demo mode, after a password sign-in, with a pay token, or with a
 * malformed token. The others act in place: they show the messaging token, push a web page, clear
 * cookies through the net service, or rename the page. Only the branches that set a route lead to
 * Shell navigation at the end.
 */
using Microsoft.Extensions.DependencyInjection;
using Plugin.Firebase.CloudMessaging;
using Bririvo.Common.Mobile.Abstractions.Routing;
using Bririvo.Mobile.GALDEVAN.Abstractions;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using Bririvo.Services.Net.Mobile.Abstractions;
using Bririvo.Services.Patients.Mobile.GALDEVAN;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public partial class HomePage : AppDataPageBase
{
    private INetService _netService;

    public HomePage()
    {
        InitializeComponent();

        // The net service comes from the application's service container and is used only by the
        // cookie command.
        _netService = App.Current.Services.GetService<INetService>();
    }

    protected override async Task NavigateAsync(object obj)
    {
        RouteData? route = null;
        // Any object that is not a string becomes null here and matches no case, so nothing
        // happens.
        switch (obj as string)
        {
            case "PayDemo":
                PatientService.SetIsDemoMode(true);
                route = AppConstants.Routing.GetPay(this);
                break;
            case "PayPatient":
                // The sign-in is awaited before the route is built, so the pay page opens after it
                // has finished.
                await UserService.SignInWithPasswordAsync("test.patient@mail.example", "<password>", true, true);
                route = AppConstants.Routing.GetPay(this);
                break;
            case "PayPayToken":
                route = AppConstants.Routing.GetPay("<pay-token>", this);
                break;
            case "PayWrongPayToken":
                route = AppConstants.Routing.GetPay("aaa", this);
                break;
            case "PushToken":
                // The validity check runs before the token is read; the token is shown unchanged
                // in an alert.
                await CrossFirebaseCloudMessaging.Current.CheckIfValidAsync();
                var token = await CrossFirebaseCloudMessaging.Current.GetTokenAsync();
                await DisplayAlert("FCM token", token, "OK");
                break;
            case "SSL":
                var webView = new Controls.AppWebView() { Source = new Uri("https://3dsecmt.sberbank.ru/payment/se/keys.do") };
                var page = new ContentPage() { Content = webView };
                // The push is posted to the main thread and not awaited, so NavigateAsync can
                // return before the page appears.
                MainThread.BeginInvokeOnMainThread(() => Navigation.PushAsync(page));
                break;
            case "ClearCookies":
                _netService.ClearCookies();
                await DisplayAlert("Готово!", "Cookie очищены", "OK");
                break;
            case "ChangeTitle":
                Title = "Новый заголовок";
                break;
        }

        // Only the pay commands set a route; every other command has already done its work above.
        if (route != null)
        {
            await Shell.Current.GoToAsync(route.Url, route.Parameters);
        }
    }
}
