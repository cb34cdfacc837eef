/*
 * Enumerates the two screen orientations, portrait and landscape.
 */
namespace Bririvo.Common.Mobile.Abstractions;

public enum MobileDeviceScreenOrientation
{
    Portrait,
    Landscape
}
