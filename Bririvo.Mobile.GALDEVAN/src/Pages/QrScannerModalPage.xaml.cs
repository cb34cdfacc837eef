/*
 * Scans QR codes with the camera reader and hands the text after a fixed scheme prefix to the
 * caller's callback. The constructor picks the prefix and title from the auth type. OnAppearing
 * loads instruction text from settings in the background and sets it on the main thread.
 * BarcodesDetected closes the modal and delivers the first matching token once, guarded by
 * _detected.
 */
using System.Windows.Input;
using Maui.BindableProperty.Generator.Core;
using Microsoft.Extensions.DependencyInjection;
using Bririvo.Services.Settings.Mobile.Abstractions;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public partial class QrScannerModalPage : ContentPage
{
    [AutoBindable]
    private ICommand _closeCommand;

    [AutoBindable]
    private string _titleText;

    [AutoBindable]
    private string _instructionText;

    private readonly ISettingService _settingService;
    private readonly QrScannerModalPageAuthType _type;
    private readonly string _scheme;

    private readonly Action<string> _onDetected;

    /// <summary>
    /// Stays 0 until a token is delivered, then Interlocked.Exchange sets it to 1; nothing resets
    /// it, so one page instance delivers at most one token.
    /// </summary>
    private int _detected;

    public QrScannerModalPage(QrScannerModalPageAuthType type, Action<string> onDetected)
    {
        _type = type;
        _onDetected = onDetected;
        InitializeComponent();

        _settingService = App.Current.Services.GetService<ISettingService>();

        CloseCommand = new Command(() =>
        {
            MainThread.BeginInvokeOnMainThread(() => Navigation.PopModalAsync());
        });

        cameraBarcodeReaderView.Options = new()
        {
            Formats = ZXing.Net.Maui.BarcodeFormat.QrCode,
            AutoRotate = true,
            Multiple = false,
            TryHarder = true,
        };

        if (_type == QrScannerModalPageAuthType.Desktop)
        {
            _scheme = "bririvo://desktop_token=";
            TitleText = "Вы можете авторизоваться в Личном кабинете на компьютере с помощью приложения";
        }
        else
        {
            _scheme = "bririvo://mobile_token=";
            TitleText = "Вы можете авторизоваться в Личном кабинете в приложении с помощью компьютера";
        }
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        // The settings read runs off the UI thread; any exception is swallowed and leaves
        // InstructionText unchanged.
        _ = Task.Run(async () =>
        {
            try
            {
                string text;
                if (_type == QrScannerModalPageAuthType.Desktop)
                    text = await _settingService.GetSettingAsync<string>(Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions.DataConstants.Settings.AuthQr_DesktopInstructionText, true);
                else
                    text = await _settingService.GetSettingAsync<string>(Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions.DataConstants.Settings.AuthQr_MobileInstructionText, true);
                MainThread.BeginInvokeOnMainThread(() => InstructionText = text);
            }
            catch
            {
            }
        });
    }

    /// <summary>
    /// Runs on each detection frame; the handler can fire again before IsDetecting takes effect, so
    /// only the first matching frame delivers a token.
    /// </summary>
    protected async void BarcodesDetected(object sender, ZXing.Net.Maui.BarcodeDetectionEventArgs e)
    {
        // Codes that don't start with the prefix are ignored and scanning goes on.
        ZXing.Net.Maui.BarcodeResult firstBarcode = e.Results.Where(o => o.Value.StartsWith(_scheme)).FirstOrDefault();
        // Exchange returns the previous value, so only the first caller sees 0, even when frames
        // overlap.
        if (firstBarcode != null && Interlocked.Exchange(ref _detected, 1) == 0)
        {
            cameraBarcodeReaderView.IsDetecting = false;
            MainThread.BeginInvokeOnMainThread(() => Navigation.PopModalAsync());

            // Runs on the thread that raised the event, not on the main thread.
            _onDetected(firstBarcode.Value.Substring(_scheme.Length));
        }
    }
}
