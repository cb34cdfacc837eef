/*
 * Lets a user set a new password by phone or email, with one async command doing the work. The
 * command checks the input, confirms the chosen contact through its entry control, changes the
 * password and then signs in with it. Failures are shown through ErrorMessage. On success the page
 * returns to the previous page and broadcasts a warning message. Navigation objects from the base
 * page either open an external site or go through Shell routing.
 */
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Maui.BindableProperty.Generator.Core;
using Bririvo.Common;
using Bririvo.Common.Mobile.Abstractions.Routing;
using Bririvo.Common.Mobile.Messages;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using Bririvo.Services.Patients.Mobile.Abstractions;
using Bririvo.Services.Users.Mobile.Abstractions;

namespace Bririvo.Mobile.GALDEVAN.Pages;

/// <summary>
/// Страница смены пароля.
/// </summary>
public partial class ResetPasswordPage : AppDetailsPage
{
    /// <summary>
    /// Each field marked this way gets a generated bindable property, such as PhoneText, that the
    /// markup binds to.
    /// </summary>
    [AutoBindable] private string? _phoneText;
    [AutoBindable] private string? _emailText;
    [AutoBindable] private string? _passwordText;

    [AutoBindable] private string? _errorMessage;
    [AutoBindable] private IAsyncRelayCommand? _changePasswordCommand;

    /// <summary>
    /// Инициализирует страницу.
    /// </summary>
    public ResetPasswordPage()
    {
        this.InitializeComponent();

        ChangePasswordCommand = new AsyncRelayCommand(ChangePasswordAsync);
    }

    /// <summary>
    /// Координирует заполнение данных на странице.
    /// </summary>
    /// <param name="refresh">Нужно ли обновление данных.</param>
    /// <returns>Данные, полученные при навигации и необходимые для заполнения страницы.</returns>
    protected override async Task<object?> RetrieveDataAsync(bool refresh)
    {
        // The page needs no loaded data, so the base page receives nothing to fill it with.
        return null;
    }

    /// <summary>
    /// Выполняет навигацию, полученную внутри асинхронного метода заполнения данных при его отсутствии.
    /// </summary>
    /// <param name="obj">Объект навигации.</param>
    /// <returns>Выполняет навигацию без возврата значения.</returns>
    protected override async Task NavigateAsync(object? obj)
    {
        // After the site opens, the method still runs on, but a string is not RouteData, so it
        // returns at the next check.
        if (obj is "Site")
        {
            await Launcher.OpenAsync(new Uri("https://clinic-portal.example/Identity/Account/ResetPassword"));
        }

        if (obj is not RouteData route)
        {
            return;
        }

        await Shell.Current.GoToAsync(route.Url, route.Parameters);
    }

    private async Task ChangePasswordAsync()
    {
        ErrorMessage = null;
        // Phone wins over email: if both are filled, the phone is the login. If both are blank or
        // whitespace, login is null.
        var login = !string.IsNullOrWhiteSpace(PhoneText) ? PhoneText :
            !string.IsNullOrWhiteSpace(EmailText) ? EmailText : null;
        var password = PasswordText;
        if (login is null || password is null)
        {
            ErrorMessage = "Необходимо ввести телефон или email, а также новый пароль.";
            return;
        }

        // Confirmation uses the same phone-first rule, so the control that is confirmed always
        // matches the value chosen as the login.
        var confirmResult = !string.IsNullOrWhiteSpace(PhoneText) ? await phoneEntry.ConfirmAsync() : await emailEntry.ConfirmAsync();
        if (!confirmResult.Data)
        {
            ErrorMessage = confirmResult.UserErrorMessage;
            return;
        }

        // The finally block puts back the default state on every exit, including the early returns
        // and exceptions.
        SetVisualState(AppPageVisualState.Loading);
        try
        {
            var changePasswordResult = await UserService.ChangePasswordAsync(login, password, true);
            if (!changePasswordResult.Data)
            {
                ErrorMessage = changePasswordResult.UserErrorMessage;
                return;
            }

            // The user is signed in with the new password straight after the change.
            var signInResult = await UserService.SignInWithPasswordAsync(login, password, true, true);
            if (signInResult.Data?.IsSuccess != true)
            {
                ErrorMessage = signInResult.UserErrorMessage;
                return;
            }

            await PatientService.GetIsPatientAsync();

            // The page goes back one level before the warning is sent, so the message is shown on
            // the previous page.
            await Shell.Current.GoToAsync("..", animate: true);
            WeakReferenceMessenger.Default.Send(new WarningMessage(new WarningMessageData(
                "На всех устройствах, где использовался старый пароль, в течение нескольких минут будет осуществлен выход из учетной записи.")
            {
                Title = "Ваш пароль изменён"
            }));
        }
        catch (Exception)
        {
            // Any exception becomes one general message, and the finally block still restores the
            // page state.
            ErrorMessage = "При смене пароля возникла неизвестная ошибка. Пожалуйста, попробуйте ещё раз.";
        }
        finally
        {
            SetVisualState(AppPageVisualState.Default);
        }
    }
}
