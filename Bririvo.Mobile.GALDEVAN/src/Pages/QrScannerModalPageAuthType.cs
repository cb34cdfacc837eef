/*
 * Auth types for the QR scanner modal page; an unset value is Desktop.
 */
namespace Bririvo.Mobile.GALDEVAN.Pages;

public enum QrScannerModalPageAuthType
{
    Desktop,
    Mobile
}
