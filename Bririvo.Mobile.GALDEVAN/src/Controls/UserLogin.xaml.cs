/*
 * Provides a reusable login panel that signs a user in by password, saved biometric credentials, a
 * scanned QR token or an external Esia browser flow, and reports the outcome through bindable
 * properties. The hosting page runs InitCommand first and passes InitLoginCommandParameters; that
 * call copies the page's options, restores the saved login, decides which buttons to show and may
 * start a biometric prompt once. Every sign-in path ends in SignInAsync, which sets AuthState to
 * CHECK, calls a user-service method, and then either writes ErrorMessage or executes
 * SuccessLoginCommand. The token-based paths first exchange the token for a user name and security
 * stamp through the data service. ErrorMessage is cleared whenever LoginText or PasswordText
 * changes.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using Bririvo.Services.Patients.Mobile.GALDEVAN;

namespace Bririvo.Mobile.GALDEVAN.Controls;

public partial class UserLogin : ContentView, INotifyPropertyChanged
{
    #region AUTH_STATE (STRING)

    /// <summary>
    /// AuthState holds one of these two values: CHECK while a sign-in request or prompt is in
    /// progress, and DEFAULT otherwise. Each sign-in method sets CHECK and puts DEFAULT back when
    /// it finishes.
    /// </summary>
    public const string AUTH_STATE_CHECK = "CHECK",
        AUTH_STATE_DEFAULT = "DEFAULT";

    /// <summary>
    /// Starts as DEFAULT. Like every property on this control it is OneWay and its change callbacks
    /// are empty, so setting it only updates bindings and raises PropertyChanged.
    /// </summary>
    public static readonly BindableProperty AuthStateProperty = BindableProperty.Create(
        propertyName: nameof(AuthState),
        returnType: typeof(string),
        declaringType: typeof(UserLogin),
        defaultValue: AUTH_STATE_DEFAULT,
        defaultBindingMode: BindingMode.OneWay,
        validateValue: null,
        propertyChanged: (bindable, oldValue, newValue) => { },
        propertyChanging: (bindable, oldValue, newValue) => { },
        coerceValue: null,
        defaultValueCreator: null);

    public string AuthState
    {
        get => (string)GetValue(AuthStateProperty);
        set => SetValue(AuthStateProperty, value);
    }

    #endregion

    #region LoginText (STRING)

    /// <summary>
    /// Bound to the login entry. InitAsync fills it with the saved login, and any change clears
    /// ErrorMessage through OnPropertyChanged.
    /// </summary>
    public static readonly BindableProperty LoginTextProperty = BindableProperty.Create(
        propertyName: nameof(LoginText),
        returnType: typeof(string),
        declaringType: typeof(UserLogin),
        defaultValue: null,
        defaultBindingMode: BindingMode.OneWay,
        validateValue: null,
        propertyChanged: (bindable, oldValue, newValue) => { },
        propertyChanging: (bindable, oldValue, newValue) => { },
        coerceValue: null,
        defaultValueCreator: null);

    public string? LoginText
    {
        get => (string?)GetValue(LoginTextProperty);
        set => SetValue(LoginTextProperty, value);
    }

    #endregion

    #region PasswordText (STRING)

    /// <summary>
    /// Null until the user types. SignInWithBiometryAsync sets it back to null before prompting,
    /// which also clears ErrorMessage when the value actually changes.
    /// </summary>
    public static readonly BindableProperty PasswordTextProperty = BindableProperty.Create(
        propertyName: nameof(PasswordText),
        returnType: typeof(string),
        declaringType: typeof(UserLogin),
        defaultValue: null,
        defaultBindingMode: BindingMode.OneWay,
        validateValue: null,
        propertyChanged: (bindable, oldValue, newValue) => { },
        propertyChanging: (bindable, oldValue, newValue) => { },
        coerceValue: null,
        defaultValueCreator: null);

    public string? PasswordText
    {
        get => (string?)GetValue(PasswordTextProperty);
        set => SetValue(PasswordTextProperty, value);
    }

    #endregion

    #region ErrorMessage (STRING)

    /// <summary>
    /// Text shown to the user after a failed attempt. It is reset to null at the start of
    /// SignInAsync, at the start of QR and Esia attempts, and whenever the credentials are edited.
    /// </summary>
    public static readonly BindableProperty ErrorMessageProperty = BindableProperty.Create(
        propertyName: nameof(ErrorMessage),
        returnType: typeof(string),
        declaringType: typeof(UserLogin),
        defaultValue: null,
        defaultBindingMode: BindingMode.OneWay,
        validateValue: null,
        propertyChanged: (bindable, oldValue, newValue) => { },
        propertyChanging: (bindable, oldValue, newValue) => { },
        coerceValue: null,
        defaultValueCreator: null);

    public string? ErrorMessage
    {
        get => (string?)GetValue(ErrorMessageProperty);
        set => SetValue(ErrorMessageProperty, value);
    }

    #endregion

    #region LoginAsPatient (BOOL)

    /// <summary>
    /// Copied from the init parameters on the first InitAsync call. When true, a successful sign-in
    /// is accepted only if the patient service reports the user as a patient.
    /// </summary>
    public static readonly BindableProperty LoginAsPatientProperty = BindableProperty.Create(
        propertyName: nameof(LoginAsPatient),
        returnType: typeof(bool),
        declaringType: typeof(UserLogin),
        defaultValue: false,
        defaultBindingMode: BindingMode.OneWay,
        validateValue: null,
        propertyChanged: (bindable, oldValue, newValue) => { },
        propertyChanging: (bindable, oldValue, newValue) => { },
        coerceValue: null,
        defaultValueCreator: null);

    public bool LoginAsPatient
    {
        get => (bool)GetValue(LoginAsPatientProperty);
        set => SetValue(LoginAsPatientProperty, value);
    }

    #endregion

    #region AllowDemoMode (BOOL)

    /// <summary>
    /// Copied from the init parameters only on the first InitAsync call.
    /// </summary>
    public static readonly BindableProperty AllowDemoModeProperty = BindableProperty.Create(
        propertyName: nameof(AllowDemoMode),
        returnType: typeof(bool),
        declaringType: typeof(UserLogin),
        defaultValue: false,
        defaultBindingMode: BindingMode.OneWay,
        validateValue: null,
        propertyChanged: (bindable, oldValue, newValue) => { },
        propertyChanging: (bindable, oldValue, newValue) => { },
        coerceValue: null,
        defaultValueCreator: null);

    public bool AllowDemoMode
    {
        get => (bool)GetValue(AllowDemoModeProperty);
        set => SetValue(AllowDemoModeProperty, value);
    }

    #endregion

    #region AllowCancelAuthorization (BOOL)

    public static readonly BindableProperty AllowCancelAuthorizationProperty = BindableProperty.Create(
        propertyName: nameof(AllowCancelAuthorization),
        returnType: typeof(bool),
        declaringType: typeof(UserLogin),
        defaultValue: false,
        defaultBindingMode: BindingMode.OneWay,
        validateValue: null,
        propertyChanged: (bindable, oldValue, newValue) => { },
        propertyChanging: (bindable, oldValue, newValue) => { },
        coerceValue: null,
        defaultValueCreator: null);

    public bool AllowCancelAuthorization
    {
        get => (bool)GetValue(AllowCancelAuthorizationProperty);
        set => SetValue(AllowCancelAuthorizationProperty, value);
    }

    #endregion

    #region IsQrButtonVisible (BOOL)

    /// <summary>
    /// Starts false, so the QR button stays hidden until InitAsync has read the cached setting.
    /// InitAsync refreshes it on every call.
    /// </summary>
    public static readonly BindableProperty IsQrButtonVisibleProperty = BindableProperty.Create(
        propertyName: nameof(IsQrButtonVisible),
        returnType: typeof(bool),
        declaringType: typeof(UserLogin),
        defaultValue: false,
        defaultBindingMode: BindingMode.OneWay,
        validateValue: null,
        propertyChanged: (bindable, oldValue, newValue) => { },
        propertyChanging: (bindable, oldValue, newValue) => { },
        coerceValue: null,
        defaultValueCreator: null);

    public bool IsQrButtonVisible
    {
        get => (bool)GetValue(IsQrButtonVisibleProperty);
        set => SetValue(IsQrButtonVisibleProperty, value);
    }

    #endregion

    #region IsBiometryButtonVisible (BOOL)

    /// <summary>
    /// Reset to false at the start of each InitAsync call. It is set true only when a saved login,
    /// a saved security stamp and the device's biometric support are all present.
    /// </summary>
    public static readonly BindableProperty IsBiometryButtonVisibleProperty = BindableProperty.Create(
        propertyName: nameof(IsBiometryButtonVisible),
        returnType: typeof(bool),
        declaringType: typeof(UserLogin),
        defaultValue: false,
        defaultBindingMode: BindingMode.OneWay,
        validateValue: null,
        propertyChanged: (bindable, oldValue, newValue) => { },
        propertyChanging: (bindable, oldValue, newValue) => { },
        coerceValue: null,
        defaultValueCreator: null);

    public bool IsBiometryButtonVisible
    {
        get => (bool)GetValue(IsBiometryButtonVisibleProperty);
        set => SetValue(IsBiometryButtonVisibleProperty, value);
    }

    #endregion

    #region IsEsiaButtonVisible (BOOL)

    public static readonly BindableProperty IsEsiaButtonVisibleProperty = BindableProperty.Create(
        propertyName: nameof(IsEsiaButtonVisible),
        returnType: typeof(bool),
        declaringType: typeof(UserLogin),
        defaultValue: false,
        defaultBindingMode: BindingMode.OneWay,
        validateValue: null,
        propertyChanged: (bindable, oldValue, newValue) => { },
        propertyChanging: (bindable, oldValue, newValue) => { },
        coerceValue: null,
        defaultValueCreator: null);

    public bool IsEsiaButtonVisible
    {
        get => (bool)GetValue(IsEsiaButtonVisibleProperty);
        set => SetValue(IsEsiaButtonVisibleProperty, value);
    }

    #endregion

    #region InitCommand (ICOMMAND)

    /// <summary>
    /// Created in the constructor. Its parameter must be an AppPageBase.InitLoginCommandParameters,
    /// because the lambda casts to that type.
    /// </summary>
    public static readonly BindableProperty InitCommandProperty = BindableProperty.Create(
        propertyName: nameof(InitCommand),
        returnType: typeof(ICommand),
        declaringType: typeof(UserLogin),
        defaultValue: null,
        defaultBindingMode: BindingMode.OneWay,
        validateValue: null,
        propertyChanged: (bindable, oldValue, newValue) => { },
        propertyChanging: (bindable, oldValue, newValue) => { },
        coerceValue: null,
        defaultValueCreator: null);

    public ICommand InitCommand
    {
        get => (ICommand)GetValue(InitCommandProperty);
        set => SetValue(InitCommandProperty, value);
    }

    #endregion

    #region LoginCommand (IASYNCRELAYCOMMAND)

    public static readonly BindableProperty LoginCommandProperty = BindableProperty.Create(
        propertyName: nameof(LoginCommand),
        returnType: typeof(IAsyncRelayCommand),
        declaringType: typeof(UserLogin),
        defaultValue: null,
        defaultBindingMode: BindingMode.OneWay,
        validateValue: null,
        propertyChanged: (bindable, oldValue, newValue) => { },
        propertyChanging: (bindable, oldValue, newValue) => { },
        coerceValue: null,
        defaultValueCreator: null);

    /// <summary>
    /// Assigned in the constructor as an AsyncRelayCommand, so a binding can observe IsRunning
    /// while a password sign-in is in progress.
    /// </summary>
    public IAsyncRelayCommand LoginCommand
    {
        get => (IAsyncRelayCommand)GetValue(LoginCommandProperty);
        set => SetValue(LoginCommandProperty, value);
    }

    #endregion

    #region BiometryCommand (IASYNCRELAYCOMMAND)

    public static readonly BindableProperty BiometryCommandProperty = BindableProperty.Create(
        propertyName: nameof(BiometryCommand),
        returnType: typeof(IAsyncRelayCommand),
        declaringType: typeof(UserLogin),
        defaultValue: null,
        defaultBindingMode: BindingMode.OneWay,
        validateValue: null,
        propertyChanged: (bindable, oldValue, newValue) => { },
        propertyChanging: (bindable, oldValue, newValue) => { },
        coerceValue: null,
        defaultValueCreator: null);

    public IAsyncRelayCommand BiometryCommand
    {
        get => (IAsyncRelayCommand)GetValue(BiometryCommandProperty);
        set => SetValue(BiometryCommandProperty, value);
    }

    #endregion

    #region QrCommand (IASYNCRELAYCOMMAND)

    public static readonly BindableProperty QrCommandProperty = BindableProperty.Create(
        propertyName: nameof(QrCommand),
        returnType: typeof(IAsyncRelayCommand),
        declaringType: typeof(UserLogin),
        defaultValue: null,
        defaultBindingMode: BindingMode.OneWay,
        validateValue: null,
        propertyChanged: (bindable, oldValue, newValue) => { },
        propertyChanging: (bindable, oldValue, newValue) => { },
        coerceValue: null,
        defaultValueCreator: null);

    public IAsyncRelayCommand QrCommand
    {
        get => (IAsyncRelayCommand)GetValue(QrCommandProperty);
        set => SetValue(QrCommandProperty, value);
    }

    #endregion

    #region EsiaCommand (IASYNCRELAYCOMMAND)

    public static readonly BindableProperty EsiaCommandProperty = BindableProperty.Create(
        propertyName: nameof(EsiaCommand),
        returnType: typeof(IAsyncRelayCommand),
        declaringType: typeof(UserLogin),
        defaultValue: null,
        defaultBindingMode: BindingMode.OneWay,
        validateValue: null,
        propertyChanged: (bindable, oldValue, newValue) => { },
        propertyChanging: (bindable, oldValue, newValue) => { },
        coerceValue: null,
        defaultValueCreator: null);

    public IAsyncRelayCommand EsiaCommand
    {
        get => (IAsyncRelayCommand)GetValue(EsiaCommandProperty);
        set => SetValue(EsiaCommandProperty, value);
    }

    #endregion

    #region ResetPasswordCommand (IASYNCRELAYCOMMAND)

    public static readonly BindableProperty ResetPasswordCommandProperty = BindableProperty.Create(
        propertyName: nameof(ResetPasswordCommand),
        returnType: typeof(IAsyncRelayCommand),
        declaringType: typeof(UserLogin),
        defaultValue: null,
        defaultBindingMode: BindingMode.OneWay,
        validateValue: null,
        propertyChanged: (bindable, oldValue, newValue) => { },
        propertyChanging: (bindable, oldValue, newValue) => { },
        coerceValue: null,
        defaultValueCreator: null);

    public IAsyncRelayCommand ResetPasswordCommand
    {
        get => (IAsyncRelayCommand)GetValue(ResetPasswordCommandProperty);
        set => SetValue(ResetPasswordCommandProperty, value);
    }

    #endregion

    #region PatientDemoModeCommand (IRELAYCOMMAND)

    public static readonly BindableProperty PatientDemoModeCommandProperty = BindableProperty.Create(
        propertyName: nameof(PatientDemoModeCommand),
        returnType: typeof(IRelayCommand),
        declaringType: typeof(UserLogin),
        defaultValue: null,
        defaultBindingMode: BindingMode.OneWay,
        validateValue: null,
        propertyChanged: (bindable, oldValue, newValue) => { },
        propertyChanging: (bindable, oldValue, newValue) => { },
        coerceValue: null,
        defaultValueCreator: null);

    public IRelayCommand PatientDemoModeCommand
    {
        get => (IRelayCommand)GetValue(PatientDemoModeCommandProperty);
        set => SetValue(PatientDemoModeCommandProperty, value);
    }

    #endregion

    #region CancelAuthorizationCommand (ICOMMAND)

    public static readonly BindableProperty CancelAuthorizationCommandProperty = BindableProperty.Create(
        propertyName: nameof(CancelAuthorizationCommand),
        returnType: typeof(ICommand),
        declaringType: typeof(UserLogin),
        defaultValue: null,
        defaultBindingMode: BindingMode.OneWay,
        validateValue: null,
        propertyChanged: (bindable, oldValue, newValue) => { },
        propertyChanging: (bindable, oldValue, newValue) => { },
        coerceValue: null,
        defaultValueCreator: null);

    /// <summary>
    /// Built by InitAsync on its first call as a Command that calls the page's CancelAuthorization
    /// callback.
    /// </summary>
    public ICommand? CancelAuthorizationCommand
    {
        get => (ICommand?)GetValue(CancelAuthorizationCommandProperty);
        set => SetValue(CancelAuthorizationCommandProperty, value);
    }

    #endregion

    #region SuccessLoginCommand (BINDCABLE ICOMMAND)

    /// <summary>
    /// Supplied by the host. SignInAsync executes it with a null parameter after a successful and
    /// accepted sign-in; if it is unbound, nothing is executed.
    /// </summary>
    public static readonly BindableProperty SuccessLoginCommandProperty = BindableProperty.Create(
        propertyName: nameof(SuccessLoginCommand),
        returnType: typeof(ICommand),
        declaringType: typeof(UserLogin),
        defaultValue: null,
        defaultBindingMode: BindingMode.OneWay,
        validateValue: null,
        propertyChanged: (bindable, oldValue, newValue) => { },
        propertyChanging: (bindable, oldValue, newValue) => { },
        coerceValue: null,
        defaultValueCreator: null);

    public ICommand? SuccessLoginCommand
    {
        get => (ICommand?)GetValue(SuccessLoginCommandProperty);
        set => SetValue(SuccessLoginCommandProperty, value);
    }

    #endregion

    /// <summary>
    /// The four services are resolved from the application's service provider in the constructor.
    /// The null-forgiving operator means a missing registration is not caught there and only shows
    /// up when the field is first used.
    /// </summary>
    private readonly Bririvo.Services.Users.Mobile.Abstractions.IUserService _userService;
    private readonly Bririvo.Services.Patients.Mobile.Abstractions.IPatientService _patientService;
    private readonly Bririvo.Services.Settings.Mobile.Abstractions.ISettingService _settingService;
    private readonly Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions.IDataService _dataService;

    public UserLogin()
    {
        // InitializeComponent runs before the services are resolved and the commands are assigned,
        // so the XAML bindings see each command property change from null to its instance.
        InitializeComponent();
        _userService = App.Current.Services.GetService<Bririvo.Services.Users.Mobile.Abstractions.IUserService>()!;
        _patientService = App.Current.Services.GetService<Bririvo.Services.Patients.Mobile.Abstractions.IPatientService>()!;
        _settingService = App.Current.Services.GetService<Bririvo.Services.Settings.Mobile.Abstractions.ISettingService>()!;
        _dataService = App.Current.Services.GetService<Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions.IDataService>()!;

        #region InitCommand

        // The Command wraps an async lambda, so Execute returns before InitAsync completes. The
        // host cannot await initialization through this command.
        InitCommand = new Command(async (parameters) => await InitAsync((AppPageBase.InitLoginCommandParameters)parameters));

        #endregion

        #region LoginCommand

        LoginCommand = new AsyncRelayCommand(async () =>
        {
            // Only null is rejected here; empty or blank text passes on to the user service, which
            // decides how to respond. Both values are trimmed here, and SignInWithPasswordAsync
            // trims them again, which changes nothing the second time.
            if (LoginText == null || PasswordText == null)
            {
                ErrorMessage = "Необходимо ввести логин (номер телефона или email) и пароль.";
                return;
            }
            await SignInWithPasswordAsync(LoginText.Trim(), PasswordText.Trim());
        });

        #endregion

        #region BiometryCommand

        // A button press passes true, so a failed or dismissed prompt shows an error. The
        // automatic prompt started by InitAsync passes false.
        BiometryCommand = new AsyncRelayCommand(async () => await SignInWithBiometryAsync(true));

        #endregion

        #region QrCommand

        QrCommand = new AsyncRelayCommand(async () =>
        {
            ErrorMessage = null;
            // The modal page is pushed on the main thread without being awaited, so this command
            // completes as soon as the push is scheduled. The actual sign-in happens later, in the
            // callback the scanner page invokes with the scanned token.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                Navigation.PushModalAsync(new Bririvo.Mobile.GALDEVAN.Pages.QrScannerModalPage(Pages.QrScannerModalPageAuthType.Mobile, async (token) =>
                {
                    // Any exception from the token exchange or the sign-in becomes the QR message,
                    // including the ArgumentException that SignInWithToken throws for incomplete
                    // credentials. The finally block returns AuthState to DEFAULT even when
                    // SignInAsync did not reach its own reset.
                    AuthState = AUTH_STATE_CHECK;
                    try
                    {
                        await SignInWithToken(token);
                    }
                    catch (Exception ex)
                    {
                        ErrorMessage = $"При авторизации возникла ошибка. Возможно, QR-код устарел. Пожалуйста, попробуйте еще раз.";
                    }
                    finally
                    {
                        AuthState = AUTH_STATE_DEFAULT;
                    }
                }));
            });
        });

        #endregion

        #region EsiaCommand

        // The parameter named token is the CancellationToken that AsyncRelayCommand passes in, and
        // calling EsiaCommand.Cancel signals it. The can-execute check stops a second run from
        // starting while one is in progress.
        EsiaCommand = new AsyncRelayCommand(async token =>
        {
            AuthState = AUTH_STATE_CHECK;
            ErrorMessage = null;
            // Shared by the app-link handler and the authenticator continuation below. Once either
            // of them has started a token sign-in, the continuation does not start another.
            var isBusy = false;
            // Covers the case where the result comes back through an app link instead of the
            // authenticator. The link is read from the applink preference and removed right away,
            // so it is not processed twice.
            App.Current.AppLinkHandler += async () =>
            {
                var url = Preferences.Get("applink", null);
                Preferences.Remove("applink");

                // Only values that start with the access_token prefix are used, and the token is
                // the remainder. For example, the prefix followed by abc signs in with abc. Any
                // other value ends the attempt and resets AuthState.
                if (url?.StartsWith("bririvo://#access_token=") == true)
                {
                    isBusy = true;
                    await SignInWithToken(url["bririvo://#access_token=".Length..]);
                }
                else
                {
                    AuthState = AUTH_STATE_DEFAULT;
                }
                // Cancelling the command cancels the token passed to ContinueWith. If the
                // continuation has not started yet, the awaited task ends as cancelled, and the
                // silent catches below end the attempt without an error message.
                EsiaCommand.Cancel();
            };
            try
            {
                // An ephemeral browser session is requested, and the callback scheme matches the
                // prefix checked by the app-link handler above.
                var options = new WebAuthenticatorOptions
                {
                    Url = new Uri($"https://bririvo.ru/api/Users/SignInExternalMobile?provider=ESIA"),
                    CallbackUrl = new Uri($"bririvo://"),
                    PrefersEphemeralWebBrowserSession = true,
                };
                // Unwrap makes the outer await wait for the asynchronous continuation itself.
                // Awaiting task inside the continuation rethrows any authenticator failure, and
                // the general catch turns it into the error message.
                await WebAuthenticator.Default.AuthenticateAsync(options).ContinueWith(async task =>
                {
                    var authResult = await task;
                    if (authResult != null)
                    {
                        if (!isBusy)
                        {
                            isBusy = true;
                            await SignInWithToken(authResult.AccessToken);
                        }
                    }
                }, token).Unwrap();
            }
            catch (TaskCanceledException)
            {
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                ErrorMessage = $"При авторизации возникла ошибка. Сторонний сервис вернул неверные данные.";
            }
            finally
            {
                // The finally block runs on success, cancellation and failure alike. Assigning
                // null to AppLinkHandler removes every subscriber, not only the one added above,
                // so later app links are ignored until the next run subscribes again.
                isBusy = false;
                App.Current.AppLinkHandler = null;
                AuthState = AUTH_STATE_DEFAULT;
            }
        }, () => !EsiaCommand.IsRunning);

        #endregion

        #region ResetPasswordCommand

        // Only navigates to the resetPassword route; the login fields and AuthState are left
        // unchanged.
        ResetPasswordCommand = new AsyncRelayCommand(async () => await Shell.Current.GoToAsync("resetPassword"));

        #endregion

        #region PatientDemoModeCommand

        PatientDemoModeCommand = new RelayCommand(() =>
        {
            // Only switches the patient service into demo mode; no property of this control is
            // set.
            _patientService.SetIsDemoMode(true);
        });

        #endregion
    }

    #region INotifyPropertyChanged

    /// <summary>
    /// BindableObject.SetValue raises this override only when a value actually changes. Typing in
    /// either field, or InitAsync restoring the saved login, therefore clears a stale error
    /// message. The base call comes first, so bindings update before ErrorMessage changes.
    /// </summary>
    protected async override void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        base.OnPropertyChanged(propertyName);
        if (propertyName == nameof(LoginText) || propertyName == nameof(PasswordText))
        {
            ErrorMessage = null;
        }
    }

    #endregion

    #region UserControl

    /// <summary>
    /// Separates the first InitAsync call from later ones. The first call copies the page options,
    /// shows the loading indicator and may start biometry automatically; later calls only refresh
    /// the saved login and button visibility.
    /// </summary>
    private bool _isInit = false;

    private async Task InitAsync(AppPageBase.InitLoginCommandParameters parameters)
    {
        // Example: on the first call, _isInit is false, so the options are copied and
        // ShowLoading(true) runs. If the try block then throws, the finally hides the loading
        // indicator, the exception propagates, and _isInit stays false, so the next call repeats
        // this setup.
        if (!_isInit)
        {
            LoginAsPatient = parameters.SignInAsPatient;
            AllowDemoMode = parameters.AllowDemoMode;
            AllowCancelAuthorization = parameters.AllowCancelAuthorization;
            CancelAuthorizationCommand = new Command(() => parameters.CancelAuthorization());
            parameters.ShowLoading(true);
        }
        // Hidden first so the button does not stay visible from an earlier call while the saved
        // credentials are checked again.
        IsBiometryButtonVisible = false;
        try
        {
            var savedLogin = await _userService.GetSavedLoginAsync();
            var savedSecurityStamp = await _userService.GetSavedSecurityStampAsync();

            LoginText = savedLogin;
            // Biometric sign-in needs both values because SignInWithBiometryAsync signs in with
            // the saved login and security stamp. The device check runs only when both are
            // present.
            var isBiometryAvailable = !string.IsNullOrWhiteSpace(savedLogin) &&
                !string.IsNullOrWhiteSpace(savedSecurityStamp);
            if (isBiometryAvailable)
            {
                isBiometryAvailable = await Plugin.Fingerprint.CrossFingerprint.Current.IsAvailableAsync(true);
            }
            if (isBiometryAvailable)
            {
                IsBiometryButtonVisible = true;
                if (!_isInit)
                {
                    // Posted to the main thread and not awaited, so InitAsync goes on to the
                    // settings while the prompt is open. Passing false means no error appears if
                    // the user dismisses this automatic prompt.
                    MainThread.BeginInvokeOnMainThread(async () =>
                    {
                        _ = SignInWithBiometryAsync(false);
                    });
                }
            }
            // Both switches are cached in one call, and each is then read as a bool.
            await _settingService.EnsureSettingsCachedAsync([
                Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions.DataConstants.Settings.AuthQr_MobileEnabled,
                Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions.DataConstants.Settings.AuthEsia_MobileEnabled
            ]);
            var visibleQr = await _settingService.GetSettingAsync<bool>(
                Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions.DataConstants.Settings.AuthQr_MobileEnabled,
                true);
            IsQrButtonVisible = visibleQr;
            var visibleEsia = await _settingService.GetSettingAsync<bool>(
                Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions.DataConstants.Settings.AuthEsia_MobileEnabled,
                true);
            IsEsiaButtonVisible = visibleEsia;
        }
        finally
        {
            // Called on every InitAsync call, including later calls where ShowLoading(true) was
            // not made.
            parameters.ShowLoading(false);
        }
        // Reached only when the try block completes without throwing.
        _isInit = true;
    }

    private async Task SignInWithPasswordAsync(string login, string password)
    {
        // Both values are trimmed again and passed to the user service with two true flags;
        // SignInAsync handles the result.
        await SignInAsync(() => _userService.SignInWithPasswordAsync(login.Trim(), password.Trim(), true, true));
    }

    private async Task SignInWithSecurityStamp(string userName, string securityStamp)
    {
        await SignInAsync(() => _userService.SignInWithSecurityStampAsync(userName, securityStamp, true));
    }

    private async Task SignInWithToken(string token)
    {
        // Exchanges an external token for a user name and security stamp. The Auth_JwtParamName
        // setting is passed to the data service together with the token. If the credentials or
        // either value is missing, the ArgumentException leaves the error to the caller, so this
        // method never sets ErrorMessage itself.
        var authParamName = await _settingService.GetSettingAsync<string>(
            Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions.DataConstants.Settings.Auth_JwtParamName,
            true);

        var credentials = await _dataService.Users.GetSignInMobileCredentials(authParamName!, token)!;
        if (credentials == null || credentials.Data?.UserName == null || credentials.Data?.SecurityStamp == null)
        {
            throw new ArgumentException();
        }

        await SignInAsync(() => _userService.SignInWithSecurityStampAsync(credentials.Data.UserName, credentials.Data.SecurityStamp, true));
    }

    private async Task SignInWithBiometryAsync(bool showErrorOnFail)
    {
        PasswordText = null;
        try
        {
            var request = new Plugin.Fingerprint.Abstractions.AuthenticationRequestConfiguration("Вход", "Вход с биометрическими данными.");
            var result = await Plugin.Fingerprint.CrossFingerprint.Current.AuthenticateAsync(request);

            // When the prompt succeeds, AuthState is CHECK during the stored-credential lookup. If
            // the saved security stamp is blank, nothing is signed in and no message is shown. A
            // failed prompt sets the message only when showErrorOnFail is true: it is true from
            // the biometry button and false from InitAsync's automatic prompt.
            if (result.Authenticated)
            {
                AuthState = AUTH_STATE_CHECK;
                var login = await _userService.GetSavedLoginAsync();
                var securityStamp = await _userService.GetSavedSecurityStampAsync();
                if (!string.IsNullOrWhiteSpace(securityStamp))
                {
                    await SignInWithSecurityStamp(login, securityStamp);
                    // The return still runs the finally block, so AuthState is DEFAULT after
                    // SignInAsync completes either way.
                    return;
                }
            }
            else if (showErrorOnFail)
            {
                ErrorMessage = "Не удалось войти с использованием биометрических данных.";
            }
        }
        finally
        {
            // Putting the reset here covers an exception from the prompt or the sign-in, as well
            // as every normal exit.
            AuthState = AUTH_STATE_DEFAULT;
        }
    }

    /// <summary>
    /// Every sign-in path arrives here with a delegate that returns a MethodResult. If Data is
    /// null, ErrorMessage becomes UserErrorMessage, and the same happens when Data.IsSuccess is
    /// false. On success with LoginAsPatient true and a user who is not a patient, the
    /// Patients_NotPatientMessage setting is shown and SuccessLoginCommand is not run; otherwise
    /// SuccessLoginCommand runs.
    /// </summary>
    private async Task SignInAsync(Func<Task<Bririvo.Common.MethodResult<Bririvo.Services.Users.Abstractions.UserSignInResult?>>> signIn)
    {
        AuthState = AUTH_STATE_CHECK;
        ErrorMessage = null;
        // The delegate runs only after AuthState and ErrorMessage have been set, so during the
        // request the UI shows the checking state and no stale error.
        var result = await signIn();
        if (result.Data != null)
        {
            if (!result.Data.IsSuccess)
            {
                ErrorMessage = result.UserErrorMessage;
            }
            else
            {
                if (LoginAsPatient && !(await _patientService.GetIsPatientAsync()))
                {
                    ErrorMessage = await _settingService.GetSettingAsync<string>(Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions.DataConstants.Settings.Patients_NotPatientMessage, true);
                }
                else
                {
                    SuccessLoginCommand?.Execute(null);
                }
            }
        }
        else
        {
            ErrorMessage = result.UserErrorMessage;
        }
        // Reached only when signIn and the follow-up checks return normally. If an exception
        // occurs, it passes to the caller with AuthState still CHECK.
        AuthState = AUTH_STATE_DEFAULT;
    }

    #endregion
}
