/*
 * Chooses which entry, if any, is confirmed; None is zero, hence the default.
 */
namespace Bririvo.Mobile.GALDEVAN.Controls;

public enum ConfirmEntryType
{
    None,
    Phone,
    Email
}
