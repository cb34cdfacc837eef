// Stands in for the reader types of ZXing.Net.Maui (BarcodeFormat, BarcodeReaderOptions, BarcodeResult,
// BarcodeDetectionEventArgs): what a reader looks for and what it found.
namespace ZXing.Net.Maui;

[Flags]
public enum BarcodeFormat
{
    QrCode = 1 << 11,
}

public class BarcodeReaderOptions
{
    /// <summary>
    /// The kinds of code the reader reports; others are not reported.
    /// </summary>
    public BarcodeFormat Formats { get; init; } = BarcodeFormat.QrCode;
    public bool AutoRotate { get; init; }
    public bool Multiple { get; init; }
    public bool TryHarder { get; init; }
}

public class BarcodeResult
{
    public BarcodeResult(string value) => Value = value;

    public string Value { get; }
}

public class BarcodeDetectionEventArgs : EventArgs
{
    public BarcodeDetectionEventArgs(BarcodeResult[] results) => Results = results;

    public BarcodeResult[] Results { get; }
}
