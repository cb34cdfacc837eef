/*
 * Builds the patient home screen: a model with the patient's name, card, daily QR pass status, car
 * passes, payment state and new-data badges, plus dispatch for the page's navigation keys.
 * RetrieveDataAsync fills a PatientPageModel from the patient, pass, setting and data services.
 * Demo mode skips the live services and uses a demo contract with no car passes. OnAppearingAsync
 * and OnUserEventAsync update flags on the model already stored in Data. NavigateAsync maps each
 * key either to a shell route or to an in-page action such as sign-out, card switching, desktop QR
 * sign-in or Telegram linking.
 */
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Bririvo.Common.Extensions;
using Bririvo.Common.Mobile.Abstractions.Routing;
using Bririvo.Common.Mobile.Messages;
using Bririvo.Common.Mobile.Messages.Users;
using Bririvo.Mobile.GALDEVAN.Abstractions;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Bririvo.Services.Passes.Mobile.Abstractions;
using Bririvo.Services.Patients.Abstractions;
using Bririvo.Services.Patients.Mobile.GALDEVAN;
using Bririvo.Services.Users.Abstractions;

namespace Bririvo.Mobile.GALDEVAN.Pages;

[AuthorizePatient(AllowDemoMode = true)]
public partial class PatientPage : AppDetailsPage
{
    /// <summary>
    /// Resolved from the application's service provider rather than injected, and used only to load
    /// active car passes for the current contract's phone.
    /// </summary>
    private IPassService _passService;

    public PatientPage()
    {
        // Resolved before InitializeComponent.
        _passService = App.Current.Services.GetService<IPassService>();

        InitializeComponent();
    }

    protected override async Task OnAppearingAsync()
    {
        await base.OnAppearingAsync();

        // Data is the model RetrieveDataAsync returned, so it is null until a load succeeds. The
        // demo model is never given badges or the unviewed-push check.
        if (!PatientService.GetIsDemoMode() && Data != null)
        {
            SetCategoryBadgesAsync((PatientPageModel)Data);
            UserService.CheckUnviewedPushAndNotifyAsync(DeviceService.PushAppName);
        }
    }

    protected override async Task OnUserEventAsync(UserEventMessageType type)
    {
        await base.OnUserEventAsync(type);

        // Only the two unviewed-push event types change the model, and only once data is loaded.
        // Other event types are left to the base class.
        if (Data != null && type == UserEventMessageType.UnviewedPushExists)
        {
            var data = (PatientPageModel)Data;
            data.IsUnviewedPushExists = true;
        }
        else if (Data != null && type == UserEventMessageType.UnviewedPushNotExists)
        {
            var data = (PatientPageModel)Data;
            data.IsUnviewedPushExists = false;
        }
    }

    protected override async Task<object> RetrieveDataAsync(bool refresh)
    {
        // IsDemoMode is read once here and again for the branch below.
        var data = new PatientPageModel
        {
            IsDemoMode = PatientService.GetIsDemoMode(),
        };

        PatientContract contract;
        List<PatientContract> contracts;
        List<Services.Passes.Abstractions.CarPass> carPasses;

        // In live mode a null current contract, contract list, car pass list or data category list
        // makes the method return null and build no model. The data categories are only checked
        // for null and not used further.
        if (!PatientService.GetIsDemoMode())
        {
            contract = await PatientService.GetCurrentContractAsync(refresh);
            if (contract == null)
                return null;

            contracts = await PatientService.GetAvailableContractsAsync();
            carPasses = await _passService.GetActiveCarPassesAsync(contract.Phone, refresh);
            var dataCategories = await PatientService.GetDataCategoriesAsync(refresh);

            if (contracts == null ||
                carPasses == null ||
                dataCategories == null)
                return null;

            // Falls back to the raw phone when the user has no name.
            data.UserName = UserService.User.Name ?? UserService.User.Phone.Raw;
            // Switching cards is offered only when more than one contract is available.
            data.SwitchCardEnabled = contracts.Count > 1;

            // The desktop QR flag is always cached. The iOS security-warning flag is added only on
            // iOS, so the settings are fetched in one batch before the individual reads below.
            var settingCacheKeys = new List<Guid>
            {
                DataConstants.Settings.AuthQr_DesktopEnabled,
            };

            if (DeviceInfo.Platform == DevicePlatform.iOS)
                settingCacheKeys.Add(DataConstants.Settings.Patients_IosSecurityWarningEnabled);

            await SettingService.EnsureSettingsCachedAsync([.. settingCacheKeys]);

            data.IsAuthQrButtonVisible = await SettingService.GetSettingAsync<bool>(DataConstants.Settings.AuthQr_DesktopEnabled, true);
            data.IsIosSecurityWarningVisible = DeviceInfo.Platform == DevicePlatform.iOS && await SettingService.GetSettingAsync<bool>(DataConstants.Settings.Patients_IosSecurityWarningEnabled, true);
            data.IsTelegramButtonVisible = await Launcher.Default.CanOpenAsync("tg://") && (await DataService.Telegram.CheckTelegramByPhone(contract.Phone))?.Data == false;

            // Badges and the unviewed-push check are set on the new model before it is returned.
            SetCategoryBadgesAsync(data);
            UserService.CheckUnviewedPushAndNotifyAsync(DeviceService.PushAppName);
        }
        else
        {
            var getContractResult = await DataService.Patients.GetDemoPatientContract(refresh);
            contract = getContractResult?.Data;
            if (contract == null)
                return null;

            // Demo mode has one contract and no car passes, and it never loads the settings-driven
            // flags, so those keep their default values.
            contracts = [contract];
            carPasses = [];

            data.UserName = "Демонстрационный режим";
        }

        data.Contract = contract;

        // With a type title, ContractText becomes the title, or "Title (Description)" when a
        // description exists, and the warning is cleared. Without a title the warning text comes
        // from a setting and ContractText is left unset.
        if (contract.TypeTitle != null)
        {
            data.ContractWarningText = null;
            data.ContractText = contract.TypeTitle;
            if (contract.TypeDescription != null) data.ContractText += " (" + contract.TypeDescription + ")";
        }
        else
        {
            data.ContractWarningText = await SettingService.GetSettingAsync<string>(DataConstants.Settings.Patients_ContractWarningMessage, true);
        }

        // The order of checks matters. No pass code means there is no pass for today. A recorded
        // entry time means the pass has been used. Otherwise the pass is available for today.
        if (contract.QrPassCode == null)
            data.QrPassText = $"На {DateTime.Now.ToShortDateString()} пропуск отсутствует, поскольку отсутствует текущая запись или назначения";
        else if (contract.QrPassEntered != null)
            data.QrPassText = $"Вход осуществлен {contract.QrPassEntered.Value.ToShortDateString()} в {contract.QrPassEntered.Value.ToShortTimeString()}";
        else
            data.QrPassText = $"У Вас имеется пропуск на {DateTime.Now.ToShortDateString()}";

        if (!carPasses.Any())
        {
            data.CarPassText = "У Вас нет действующих пропусков на автомобиль";
            data.CarPassButtonText = "Заказать пропуск";
        }
        else
        {
            var nonPaidVoucherCount = carPasses.Where(o => !o.IsPaid).Count();
            // The unpaid adjective is put in front of all three noun forms given to Case only when
            // every pass is unpaid. Example: 3 passes, all unpaid, gives the adjective. 3 passes
            // with 1 unpaid gives no adjective, and the line below is added instead.
            data.CarPassText = $"У Вас имеется {carPasses.Count} {carPasses.Count.Case((nonPaidVoucherCount == carPasses.Count ? "неоплаченный " : null) + "пропуск", (nonPaidVoucherCount == carPasses.Count ? "неоплаченных " : null) + "пропуска", (nonPaidVoucherCount == carPasses.Count ? "неоплаченных " : null) + "пропусков")} на въезд";
            // The extra line is added only for a mixed set, where some passes are unpaid and some
            // are paid. With 1 unpaid out of 3, it reports 1 unpaid pass.
            if (nonPaidVoucherCount > 0 && carPasses.Count > nonPaidVoucherCount)
                data.CarPassText += $"\nИз них {nonPaidVoucherCount} {nonPaidVoucherCount.Case("пропуск", "пропуска", "пропусков")} {nonPaidVoucherCount.Case("не оплачен", "не оплачено", "не оплачены")}";

            data.CarPassButtonText = carPasses.Count == 1 ? "Мой пропуск" : "Мои пропуска";
        }

        if (!contract.IsPayAllowed)
        {
            // When the current card cannot pay, any other contracts that can pay are listed by
            // card number. The singular or plural word for card is chosen by how many there are.
            var payAvailableContracts = contracts.Where(o => o.IsPayAllowed).ToList();

            data.PayText = $"Оплата медицинских услуг для карты {contract.Card} недоступна.";
            if (payAvailableContracts.Any())
                data.PayText += " Для оплаты Вы можете использовать " + (payAvailableContracts.Count == 1 ? "карту" : "карты") + " " + payAvailableContracts.Select(o => o.Card.Card).GetSentence(", ", " и ");
        }
        else
        {
            // A bill count of 1 gives a singular button label and more than 1 gives a plural one.
            // Zero bills set PayButtonText to null.
            if (contract.BillCount > 0)
            {
                data.PayText = $"У Вас имеется {contract.BillCount} {contract.BillCount.Case("счёт", "счёта", "счетов")} на оплату";
                data.PayButtonText = $"Оплатить " + (contract.BillCount > 1 ? "счета" : "счёт");
            }
            else
            {
                data.PayText = $"Счета на оплату отсутствуют";
                data.PayButtonText = null;
            }
        }

        return data;
    }

    protected override async Task NavigateAsync(object obj)
    {
        string navigationKey = null;

        // The key comes either from an icon-button item's Key or from a plain string. A key with
        // no matching case does nothing.
        if (obj is IconButtonCollectionItem iconButtonCollectionItem)
            navigationKey = iconButtonCollectionItem.Key;

        if (obj is string s)
            navigationKey = s;

        RouteData route = null;

        switch (navigationKey)
        {
            case "SignOut":
                // In demo mode, sign-out only turns the demo flag off and asks nothing. A real
                // sign-out runs only after the user confirms.
                if (PatientService.GetIsDemoMode())
                {
                    PatientService.SetIsDemoMode(false);
                }
                else
                {
                    if (await DisplayAlert("Выйти?", "Вы точно хотите выйти из личного кабинета? В следующий раз придется заново вводить логин и пароль.", "Выйти", "Остаться"))
                        await UserService.SignOutAsync();
                }
                break;

            case "SwitchCard":
                // SignOut, SwitchCard, AuthQr and Telegram act in place and leave route null. The
                // other keys set a route that is opened at the end.
                await SwitchCardAsync();
                break;

            case "Acquirings":
                route = new RouteData("patientAcquiringList");
                break;

            case "Appointments":
                route = new RouteData("patientAppointmentList");
                break;

            case "AuthQr":
                {
                    // The scanner modal is pushed on the main thread. Its callback gets the
                    // scanned token, reads the JWT parameter name from settings and submits both
                    // for desktop sign-in. A failed result that carries a user message is sent as
                    // a WarningMessage through the messenger on the main thread.
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        Navigation.PushModalAsync(
                            new QrScannerModalPage(QrScannerModalPageAuthType.Desktop, async token =>
                            {
                                try
                                {
                                    var jwtParamName = await SettingService.GetSettingAsync<string>(DataConstants.Settings.Auth_JwtParamName, true);
                                    var result = await DataService.Users.SetSignInDesktopUser(jwtParamName, token);
                                    if (!result.Data && result.UserErrorMessage != null)
                                        MainThread.BeginInvokeOnMainThread(() => WeakReferenceMessenger.Default.Send(new WarningMessage(new(result.UserErrorMessage))));
                                }
                                catch { }
                            })
                        );
                    });
                }
                break;
            case "Consultations":
                route = new RouteData("patientConsultationList");
                break;
            case "Endoscopy":
                route = new RouteData("patientEndoscopyList");
                break;
            case "Epicrises":
                route = new RouteData("patientEpicriseList");
                break;
            case "Functional":
                route = new RouteData("patientFunctionalList");
                break;
            case "Histology":
                route = new RouteData("patientHistologyList");
                break;
            case "IosSecurityWarning":
                route = new RouteData("patientIosSecurityWarning");
                break;
            case "Laboratory":
                route = new RouteData("patientLaboratoryList");
                break;
            case "Manipulations":
                route = new RouteData("patientManipulationList");
                break;
            case "Notifications":
                route = new RouteData("notificationList");
                break;
            case "PassCar":
                route = new RouteData("passCar");
                break;
            case "Pay":
                // Pay and PayDeposit routes are built from this page by AppConstants helpers, not
                // from fixed route names.
                route = AppConstants.Routing.GetPay(this);
                break;
            case "PayDeposit":
                route = AppConstants.Routing.GetPatientPayDeposit(this);
                break;
            case "Payments":
                route = new RouteData("patientPaymentList");
                break;
            case "Prescriptions":
                route = new RouteData("patientPrescriptionList");
                break;
            case "Qr":
                route = new RouteData("patientQr");
                break;
            case "Ray":
                route = new RouteData("patientRayList");
                break;
            case "Telegram":
                {
                    // Reads the loaded model's contract phone, so the Telegram button is expected
                    // only after data has loaded.
                    var data = (PatientPageModel)Data;
                    if (await DisplayAlert("Подключение Telegram", "Теперь уведомления от больницы приходят в Telegram вместо СМС. Пожалуйста, подключите Telegram для Вашего номера " + data.Contract.Phone.ToReadableString(), "Подключить", "Позже"))
                    {
                        var getTelegramUrlResult = await DataService.Telegram.GetTelegramUrlByPhone(data.Contract.Phone);
                        if (getTelegramUrlResult?.Data?.Url != null)
                        {
                            // The button is hidden only when the launcher reports that the
                            // returned link was opened.
                            if (await Launcher.OpenAsync(getTelegramUrlResult.Data.Url))
                                data.IsTelegramButtonVisible = false;
                        }
                    }
                }
                break;
        }

        // Navigation runs only for keys that set a route, passing its parameters through Shell.
        if (route != null)
            await Shell.Current.GoToAsync(route.Url, route.Parameters);
    }

    /// <summary>
    /// Sets one new-data flag per category, querying the categories one at a time in a fixed order.
    /// Each flag is written directly on the model passed in.
    /// </summary>
    private async Task SetCategoryBadgesAsync(PatientPageModel data)
    {
        data.IsNewConsultation = await PatientService.GetIsNewDataAvailableAsync(PatientDataCategoryType.Consultation);
        data.IsNewManipulation = await PatientService.GetIsNewDataAvailableAsync(PatientDataCategoryType.Manipulation);
        data.IsNewLaboratory = await PatientService.GetIsNewDataAvailableAsync(PatientDataCategoryType.Laboratory);
        data.IsNewRay = await PatientService.GetIsNewDataAvailableAsync(PatientDataCategoryType.Ray);
        data.IsNewFunctional = await PatientService.GetIsNewDataAvailableAsync(PatientDataCategoryType.Functional);
        data.IsNewEndoscopy = await PatientService.GetIsNewDataAvailableAsync(PatientDataCategoryType.Endoscopy);
        data.IsNewHistology = await PatientService.GetIsNewDataAvailableAsync(PatientDataCategoryType.Histology);
    }

    private async Task SwitchCardAsync()
    {
        var currentContract = await PatientService.GetCurrentContractAsync();
        var contracts = await PatientService.GetAvailableContractsAsync();
        // The current card is left out, so the sheet lists only the other cards.
        var selectContracts = contracts.Where(o => o.Id != currentContract.Id).ToList();

        // The labels form a parallel array to selectContracts, and the chosen label is mapped back
        // by its index. If two contracts had the same card and name label, IndexOf would return
        // the first one.
        var buttons = selectContracts.Select(o => $"{o.Card} - {o.AnonymizedName}").ToArray();
        var cancelButton = "Отменить";
        var result = await DisplayActionSheet("Сменить карту", cancelButton, null, buttons);
        // A null result or the cancel label closes the sheet without any change.
        if (result == null || result == cancelButton)
            return;

        var contract = selectContracts[Array.IndexOf(buttons, result)];
        await PatientService.SwitchCardAsync(contract.Card);
        // Reloads with refresh false after switching, so RetrieveDataAsync rebuilds the model for
        // the new current contract.
        await LoadDataAsync(false);
    }
}
