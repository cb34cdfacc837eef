/*
 * Enumerates the two display themes, light and dark.
 */
namespace Bririvo.Common.Mobile.Abstractions;

public enum MobileDeviceTheme
{
    Light,
    Dark
}
