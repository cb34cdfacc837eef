// Stands in for ZXing.Net.Maui.Controls.CameraBarcodeReaderView: the camera preview that reports the codes it
// reads. There is no camera here: the host or a test hands in what the camera sees with Scan, and while the view
// is detecting, a QR code is reported through BarcodesDetected when its Options ask for that format.
namespace ZXing.Net.Maui.Controls;

public class CameraBarcodeReaderView : View
{
    public static readonly BindableProperty IsDetectingProperty =
        BindableProperty.Create(nameof(IsDetecting), typeof(bool), typeof(CameraBarcodeReaderView), true);

    public static readonly BindableProperty OptionsProperty =
        BindableProperty.Create(nameof(Options), typeof(BarcodeReaderOptions), typeof(CameraBarcodeReaderView),
            defaultValueCreator: _ => new BarcodeReaderOptions());

    public event EventHandler<BarcodeDetectionEventArgs>? BarcodesDetected;

    public bool IsDetecting
    {
        get => (bool)GetValue(IsDetectingProperty);
        set => SetValue(IsDetectingProperty, value);
    }

    public BarcodeReaderOptions Options
    {
        get => (BarcodeReaderOptions)GetValue(OptionsProperty);
        set => SetValue(OptionsProperty, value);
    }

    /// <summary>
    /// Hands in the text of the QR code in front of the camera. Returns false when nothing was reported: the view is
    /// not detecting, or its Options don't ask for QR codes.
    /// </summary>
    public bool Scan(string value)
    {
        if (!IsDetecting || !Options.Formats.HasFlag(BarcodeFormat.QrCode))
            return false;
        BarcodesDetected?.Invoke(this, new BarcodeDetectionEventArgs([new BarcodeResult(value)]));
        return true;
    }
}
