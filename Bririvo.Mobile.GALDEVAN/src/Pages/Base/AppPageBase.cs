using System.CodeDom.Compiler;
using System.Windows.Input;
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Mvvm.Messaging;
using Maui.BindableProperty.Generator.Core;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using Bririvo.Common.Mobile.Messages;
using Bririvo.Common.Mobile.Messages.Patients;
using Bririvo.Common.Mobile.Messages.Users;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Services.Device.Mobile.Abstractions;
using Bririvo.Services.Patients.Mobile.Abstractions;
using Bririvo.Services.Patients.Mobile.GALDEVAN;
using Bririvo.Services.Settings.Mobile.Abstractions;
using Bririvo.Services.Users.Mobile.Abstractions;
using Bririvo.Services.Visitors.Mobile.Abstractions;
using IDeviceService = Bririvo.Services.Device.Mobile.Abstractions.IDeviceService;

namespace Bririvo.Mobile.GALDEVAN.Pages.Base;

public partial class AppPageBase : ContentPage
{
    #region Bindable properties

    [AutoBindable(DefaultBindingMode = nameof(BindingMode.OneWay))]
    private EventName _pageEvent = EventName.Unknown;

    [AutoBindable(DefaultBindingMode = nameof(BindingMode.OneWay))]
    private AppPageVisualState _visualState;

    [AutoBindable(DefaultBindingMode = nameof(BindingMode.OneWay),
        OnChanged = nameof(AutoSetVisualState))]
    private bool _isLoading = false;

    [AutoBindable(DefaultBindingMode = nameof(BindingMode.OneWay))]
    private string? _loadingMessage;

    [AutoBindable(DefaultValue = "true", DefaultBindingMode = nameof(BindingMode.OneWay),
        OnChanged = nameof(AutoSetVisualState))]
    private bool _isAccessGranted;

    [AutoBindable(DefaultBindingMode = nameof(BindingMode.OneWayToSource))]
    private ICommand? _initLoginCommand;

    [AutoBindable(DefaultBindingMode = nameof(BindingMode.OneWay))]
    private SearchBoxVisibility _searchVisibility = SearchBoxVisibility.Hidden;

    [AutoBindable(DefaultBindingMode = nameof(BindingMode.OneWay))]
    private SearchBehaviorName _searchBehavior = SearchBehaviorName.SearchExistingItems;

    [AutoBindable(DefaultBindingMode = nameof(BindingMode.OneWay))]
    private string? _searchText;

    [AutoBindable(DefaultBindingMode = nameof(BindingMode.OneWay))]
    private string? _searchPlaceholder;

    [AutoBindable(DefaultBindingMode = nameof(BindingMode.OneWay))]
    private bool _backButtonEnabled;

    [AutoBindable(DefaultBindingMode = nameof(BindingMode.OneWay))]
    private ICommand? _backCommand;

    [AutoBindable(DefaultBindingMode = nameof(BindingMode.OneWay))]
    private ICommand? _navigateCommand;

    [AutoBindable(DefaultBindingMode = nameof(BindingMode.OneWay))]
    private bool _bottomSheetEnabled;

    [AutoBindable(DefaultBindingMode = nameof(BindingMode.OneWay))]
    private string? _bottomSheetTitle;

    [AutoBindable(DefaultBindingMode = nameof(BindingMode.OneWay))]
    private ControlTemplate? _bottomSheetControlTemplate;

    [AutoBindable(DefaultBindingMode = nameof(BindingMode.OneWay))]
    private ICommand? _showBottomSheetCommand;

    #endregion

    public enum EventName
    {
        Unknown = 0,

        Appearing,
        Appeared,

        ApplyingTemplate,
        AppliedTemplate,

        ResolvingAuthorization,
        ResolvedAuthorization,

        Disappearing,
        Disappeared
    }

    public enum SearchBehaviorName
    {
        SearchExistingItems = 0,
        LoadNewItems
    }

    public class InitLoginCommandParameters(
        Action<bool> showLoading,
        Action cancelAuthorization,
        bool signInAsPatient,
        bool allowCancelAuthorization,
        bool allowDemoMode)
    {
        public Action<bool> ShowLoading { get; } = showLoading;

        public Action CancelAuthorization { get; set; } = cancelAuthorization;

        public bool SignInAsPatient { get; } = signInAsPatient;

        public bool AllowCancelAuthorization { get; } = allowCancelAuthorization;

        public bool AllowDemoMode { get; } = allowDemoMode;
    }

    private readonly ILogger<AppPageBase>? _logger;

    public AppPageBase()
    {
        _logger = App.Current.Services.GetService<ILogger<AppPageBase>>();

#if ANDROID
        // Делаем чтоб клавы скрывались
        HideSoftInputOnTapped = true; 
#endif

        if (GetAuthorizePatientAttribute() is not null)
        {
            SetVisualState(AppPageVisualState.Loading);
        }

        SetBinding(BindingContextProperty, new Binding(".", source: this));

        On<iOS>().SetLargeTitleDisplay(LargeTitleDisplayMode.Never);

        DeviceService = App.Current.Services.GetService<IDeviceService>()!;
        PatientService = App.Current.Services.GetService<IPatientService>()!;
        SettingService = App.Current.Services.GetService<ISettingService>()!;
        UserService = App.Current.Services.GetService<IUserService>()!;
        VisitorService = App.Current.Services.GetService<IVisitorService>()!;

        BackCommand = new Command(() =>
        {
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                await Navigation.PopAsync().ConfigureAwait(false);
            });
        });

        NavigateCommand = new Command(obj =>
        {
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                await NavigateAsync(obj).ConfigureAwait(false);
            });
        });

        ShowBottomSheetCommand = new Command(sheet =>
        {
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                await ((BottomSheet)sheet).ShowAsync().ConfigureAwait(false);
            });
        });

        WeakReferenceMessenger.Default.UnregisterAll(this);

        PlatformInit();
    }

    public IDeviceService DeviceService { get; }

    public IPatientService PatientService { get; }

    public ISettingService SettingService { get; }

    public IUserService UserService { get; }

    public IVisitorService VisitorService { get; }

    #region Lifecyle

    protected override void OnAppearing()
    {
        PageEvent = EventName.Appearing;
        base.OnAppearing();

        _ = OnAppearingAsync();
    }

    protected override void OnDisappearing()
    {
        PageEvent = EventName.Disappearing;

        base.OnDisappearing();

        WeakReferenceMessenger.Default.UnregisterAll(this);

        PageEvent = EventName.Disappeared;
    }

    protected override void OnApplyTemplate()
    {
        PageEvent = EventName.ApplyingTemplate;

        base.OnApplyTemplate();

        Shell.SetTitleView(this, new TitleView());

        PageEvent = EventName.AppliedTemplate;
    }

    #endregion

    #region Actions

    public void SetVisualState(AppPageVisualState state)
    {
        // Явно ставим null в LoadingMessage
        if (VisualState == AppPageVisualState.Loading && VisualState != state)
        {
            LoadingMessage = null;
        }

        VisualState = state;
    }

    protected void AutoSetVisualState()
    {
        var visualState = GetIsLoadingStatus() ? AppPageVisualState.Loading : (IsAccessGranted ? AppPageVisualState.Default : AppPageVisualState.AccessDenied);

        SetVisualState(visualState);
    }

    public void DisplaySignInForm(bool signInAsPatient, bool allowCancelAuthorization, bool allowDemoMode)
    {
        InitLoginCommand?.Execute(new InitLoginCommandParameters(
            ShowLoading, CancelAuthorization, signInAsPatient, allowCancelAuthorization, allowDemoMode));

        void ShowLoading(bool isShowLoading)
        {
            SetVisualState(isShowLoading ? AppPageVisualState.Loading : AppPageVisualState.AccessDenied);
        }

        void CancelAuthorization()
        {
            SetVisualState(AppPageVisualState.Default);
        }
    }

    public void PlatformInit()
    {
    }

    protected virtual async Task OnAppearingAsync()
    {
        if (!WeakReferenceMessenger.Default.IsRegistered<AppEventMessage>(this))
        {
            WeakReferenceMessenger.Default.Register<AppEventMessage>(this, async (r, m) =>
            {
                await this.OnAppEventAsync(m.Value);
            });
        }

        if (!WeakReferenceMessenger.Default.IsRegistered<PatientEventMessage>(this))
        {
            WeakReferenceMessenger.Default.Register<PatientEventMessage>(this, async (r, m) =>
            {
                if (m.Value == PatientEventMessageType.PatientDemoModeEnabled || m.Value == PatientEventMessageType.PatientDemoModeDisabled)
                {
                    await ResolveAuthorizationAsync();
                }

                await this.OnPatientEventAsync(m.Value);
            });
        }

        if (!WeakReferenceMessenger.Default.IsRegistered<UserEventMessage>(this))
        {
            WeakReferenceMessenger.Default.Register<UserEventMessage>(this, async (r, m) =>
            {
                if (m.Value == UserEventMessageType.UserSignedIn || m.Value == UserEventMessageType.UserSignedOut)
                {
                    await ResolveAuthorizationAsync();
                }

                await this.OnUserEventAsync(m.Value);
            });
        }

        await ResolveAuthorizationAsync();

        PageEvent = EventName.Appeared;
    }

    protected virtual Task OnAppEventAsync(AppEventMessageType type)
    {
        return Task.CompletedTask;
    }

    protected virtual Task OnPatientEventAsync(PatientEventMessageType type)
    {
        return Task.CompletedTask;
    }

    protected virtual Task OnUserEventAsync(UserEventMessageType type)
    {
        return Task.CompletedTask;
    }

    protected virtual bool GetIsLoadingStatus()
    {
        return IsLoading;
    }

    protected virtual Task NavigateAsync(object? obj)
    {
        return Task.CompletedTask;
    }

    #endregion Actions

    #region Authorization

    private async Task ResolveAuthorizationAsync()
    {
        PageEvent = EventName.ResolvingAuthorization;

        var attr = this.GetAuthorizePatientAttribute();

        if (attr is not null)
        {
            var isAuthorized = attr.AllowDemoMode && PatientService.GetIsDemoMode();
            if (!isAuthorized)
            {
                isAuthorized = await PatientService.GetIsPatientAsync();
            }

            IsAccessGranted = isAuthorized;
        }

        if (!IsAccessGranted)
        {
            DisplaySignInForm(attr is not null, allowCancelAuthorization: false, attr?.AllowDemoMode == true);
        }

        PageEvent = EventName.ResolvedAuthorization;
    }

    private AuthorizePatientAttribute? GetAuthorizePatientAttribute()
    {
        return this.GetType().GetCustomAttributes(typeof(AuthorizePatientAttribute), true).FirstOrDefault() as AuthorizePatientAttribute;
    }

    #endregion
}
