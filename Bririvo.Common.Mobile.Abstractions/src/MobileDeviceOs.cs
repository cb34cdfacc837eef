/*
 * Names the two supported mobile operating systems, iOS and Android.
 */
namespace Bririvo.Common.Mobile.Abstractions;

public enum MobileDeviceOs
{
    iOS,
    Android
}
