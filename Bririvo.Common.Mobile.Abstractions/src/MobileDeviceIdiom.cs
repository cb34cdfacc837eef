/*
 * Lists the two device form factors, phone and tablet, as enum values.
 */
namespace Bririvo.Common.Mobile.Abstractions;

public enum MobileDeviceIdiom
{
    Phone,
    Tablet
}
