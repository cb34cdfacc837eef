/*
 * Lets a visitor order and edit car passes tied to a phone number. RetrieveDataAsync builds the
 * page model: it prefills the car fields from the saved visitor, limits the selectable dates and
 * loads passes for a known phone. The phone-confirm commands and the create and edit buttons all
 * reload passes through RetrieveDataByPhoneAsync. Saving goes through CreateOrUpdateCarPassAsync,
 * which stores the car details on the visitor, calls the pass service and may navigate to payment.
 * Handlers cast the shared Data back to PassCarOrderPageModel, so they need RetrieveDataAsync to
 * have run first.
 */
using System.Net.Mail;
using System.Windows.Input;
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using Maui.BindableProperty.Generator.Core;
using Plugin.Firebase.Auth;
using Bririvo.Common;
using Bririvo.Common.Extensions;
using Bririvo.Common.Mobile.Abstractions.Routing;
using Bririvo.Common.Mobile.Controls;
using Bririvo.Common.Mobile.Controls.Extensions;
using Bririvo.Common.Mobile.Messages;
using Bririvo.Common.Services;
using Bririvo.Mobile.GALDEVAN.Abstractions;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Bririvo.Services.Passes.Abstractions;
using Bririvo.Services.Passes.Mobile.Abstractions;
using Bririvo.Services.Visitors.Abstractions;
using Bririvo.Services.Visitors.Mobile.Abstractions;
using Exception = System.Exception;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public partial class PassCarOrderPage : AppDetailsPage
{
    /// <summary>
    /// The [AutoBindable] fields are turned by the generator into the bindable properties the code
    /// uses, such as CarModelText, SelectedDate and ConfirmPhoneCommand.
    /// </summary>
    [AutoBindable]
    private string? _carModelText;
    [AutoBindable]
    private string? _carNumberText;
    [AutoBindable]
    private DateTime _selectedDate;
    [AutoBindable]
    private string? _phoneErrorMessage;
    [AutoBindable]
    private IAsyncRelayCommand _confirmPhoneCommand = null!;
    [AutoBindable]
    private IAsyncRelayCommand _changePhoneCommand = null!;
    [AutoBindable]
    private ICommand _payCommand = null!;
    [AutoBindable]
    private ICommand _receiptCommand = null!;
    [AutoBindable]
    private ICommand _toggleEditCommand = null!;
    /// <summary>
    /// Resolved once in the constructor from the application's service container.
    /// </summary>
    private readonly IPassService _passService;

    public PassCarOrderPage()
    {
        InitializeComponent();
        SetVisualState(AppPageVisualState.Loading);
        _passService = App.Current.Services.GetService<IPassService>()!;

        // Both phone commands run the same confirmation flow and differ only in which entry they
        // read from.
        ConfirmPhoneCommand = new AsyncRelayCommand(async () =>
        {
            await ConfirmPhoneAsync(phoneEntry);
        });
        ChangePhoneCommand = new AsyncRelayCommand(async () =>
        {
            await ConfirmPhoneAsync(changePhoneEntry);
        });
        PayCommand = new Command<object>(async (item) =>
        {
            // The command parameter must be a CarPass, or the cast throws.
            var pass = (CarPass)item;
            await Pay(pass.PayToken);
        });
        ReceiptCommand = new Command<object>(async (item) =>
        {
            var pass = (CarPass)item;

            // Passes without a receipt URL make this command do nothing.
            if (pass.ReceiptUrl != null)
            {
                await Launcher.OpenAsync(new Uri(pass.ReceiptUrl));
            }
        });
        ToggleEditCommand = new Command<object>((control) =>
        {
            // Flips the visibility of whatever view is passed, so one command can open and close
            // any edit panel.
            var visualControl = (VisualElement)(View)control;
            visualControl.IsVisible = !visualControl.IsVisible;
        });
        phoneEntry.TextChanged += (sender, e) =>
        {
            // Any edit to either phone entry clears the previous error.
            PhoneErrorMessage = null;
        };
        changePhoneEntry.TextChanged += (sender, e) =>
        {
            PhoneErrorMessage = null;
        };
    }

    public string CarModelRegex
    {
        get
        {
            // Requires at least two word characters anywhere in the text.
            return @"\w{2,}";
        }
    }
    public string CarNumberRegex
    {
        get
        {
            // Expects one letter from the set, three digits, two more letters, then two or three
            // digits, with optional whitespace between groups.
            return @"[а,А,в,В,е,Е,к,К,м,М,н,Н,о,О,р,Р,с,С,т,Т,у,У,х,Х,a,A,B,c,C,e,E,H,k,K,M,o,O,p,P,T,x,X,y,Y]{1}\s*\d{3}\s*[а,А,в,В,е,Е,к,К,м,М,н,Н,о,О,р,Р,с,С,т,Т,у,У,х,Х,a,A,B,c,C,e,E,H,k,K,M,o,O,p,P,T,x,X,y,Y]{2}\s*\d{2,3}\s*".GetSingleLineRegex();
        }
    }

    protected override async Task<object?> RetrieveDataAsync(bool refresh)
    {
        var data = new PassCarOrderPageModel();

        var visitor = await VisitorService.GetVisitorAsync();
        CarModelText = visitor.CarModel;
        CarNumberText = visitor.CarNumber;

        // Worked example: if the setting is 7, dates run from today through today plus 7 days.
        var carPassMaxDaysForward = await SettingService.GetSettingAsync<int>(DataConstants.Settings.Passes_CarPassMaxDaysForward, true);
        data.MinDate = DateTime.Now.Date;
        data.MaxDate = DateTime.Now.Date.AddDays(carPassMaxDaysForward);

        // A phone confirmed on the signed-in user takes priority over the visitor's last confirmed
        // phone.
        await RetrieveDataByPhoneAsync(data, UserService.User?.ConfirmedPhone ?? visitor.LastConfirmedPhone, refresh);
        carPassAgreement.EnableAsync();

        return data;
    }

    private async Task RetrieveDataByPhoneAsync(PassCarOrderPageModel data, PhoneNumber? phone, bool refresh)
    {
        // When phone is null, Phone is null and the personal data agreement is shown instead of
        // loading passes.
        data.Phone = phone?.ToReadableString(true);

        if (phone != null)
        {
            data.CarPasses = await _passService.GetActiveCarPassesAsync(phone, refresh);
            // Once a phone is known the agreement is no longer needed, so it is disabled.
            personalDataAgreement.Disable();
        }
        else
        {
            personalDataAgreement.EnableAsync();
        }
    }
    private async Task ConfirmPhoneAsync(ConfirmEntry entry)
    {
        PhoneErrorMessage = null;

        // The agreement is only checked while it is visible, that is, while no phone is known yet.
        if (personalDataAgreement.IsVisible && !personalDataAgreement.IsValid(out string? message))
        {
            PhoneErrorMessage = message;
            return;
        }

        var confirmResult = await entry.ConfirmAsync();
        // Data is true only when the entry's confirmation succeeded; otherwise its user-facing
        // message is shown.
        if (confirmResult.Data)
        {
            PhoneNumber.TryCreate(entry.Text, out var phone);
            SetVisualState(AppPageVisualState.Loading);
            // Passes are reloaded with refresh set, so the newly confirmed phone's passes come
            // from the service rather than a cache.
            await RetrieveDataByPhoneAsync((PassCarOrderPageModel)Data!, phone, true);
            // The entry is cleared only after the reload finishes.
            entry.Text = null;
            SetVisualState(AppPageVisualState.Default);
        }
        else
        {
            PhoneErrorMessage = confirmResult.UserErrorMessage;
        }
    }
    /// <summary>
    /// A null passId creates a new pass; a value updates that pass.
    /// </summary>
    private async Task CreateOrUpdateCarPassAsync(Guid? passId, PhoneNumber phone, DateTime date, string carModel, string carNumber)
    {
        SetVisualState(AppPageVisualState.Loading);

        try
        {
            // Запоминаем последнюю введённую модель и номер автомобиля
            var visitor = await VisitorService.GetVisitorAsync();
            visitor.CarModel = carModel;
            visitor.CarNumber = carNumber;
            await VisitorService.SaveVisitorAsync();

            // A result with null Data counts as a failure, and its message, or a generic one, is
            // shown.
            var result = await _passService.CreateOrUpdateCarPassAsync(passId, phone, date, carModel, carNumber);

            if (result.Data == null)
            {
                WeakReferenceMessenger.Default.Send(new WarningMessage(new WarningMessageData(result.UserErrorMessage ?? @"При сохранении данных возникла ошибка. Пожалуйста, попробуйте ещё раз.")));
                return;
            }

            // The active pass cache is cleared before the reload so the saved pass appears in the
            // list.
            await _passService.ClearActiveCarPassesCacheAsync();
            await RetrieveDataByPhoneAsync((PassCarOrderPageModel)Data!, phone, true);

            // Payment is opened only when the service returns a pay token for the saved pass.
            if (result.Data.PayToken != null)
            {
                await Pay(result.Data.PayToken);
            }
        }
        catch
        {
            WeakReferenceMessenger.Default.Send(new WarningMessage(new WarningMessageData(@"При сохранении данных возникла ошибка. Пожалуйста, попробуйте ещё раз.")));
        }
        finally
        {
            // Runs on every path, including the early return and caught exceptions, so the page
            // never stays in the loading state.
            SetVisualState(AppPageVisualState.Default);
        }
    }
    private async Task Pay(string payToken)
    {
        // The route is built from the token and this page, then passed to Shell navigation.
        var routeData = AppConstants.Routing.GetPay(payToken, this);
        await Shell.Current.GoToAsync(routeData.Url, routeData.Parameters);
    }
    private async void CreateButton_Clicked(object sender, EventArgs e)
    {
        // The phone comes from the readable string stored in the model and is parsed again here.
        PhoneNumber.TryCreate(((PassCarOrderPageModel)Data!).Phone, out var phone);
        // Creates a new pass for the chosen date, trimming whitespace from the car model and
        // number.
        await CreateOrUpdateCarPassAsync(null, phone!, SelectedDate, CarModelText!.Trim(), CarNumberText!.Trim());
    }
    private async void EditButton_Clicked(object sender, EventArgs e)
    {
        // The pass to edit is read from the button's CommandParameter.
        var pass = (CarPass)((AppIconButton)sender).CommandParameter;
        PhoneNumber.TryCreate(((PassCarOrderPageModel)Data!).Phone, out var phone);
        // Keeps the pass's own date and sends the car text untrimmed.
        await CreateOrUpdateCarPassAsync(pass.Id, phone!, pass.Date, CarModelText!, CarNumberText!);
    }
}
