/*
 * Image shapes for list items; an unset value is Rounded, the first member.
 */
namespace Bririvo.Mobile.GALDEVAN.Controls;

public enum ListItemImageStyle
{
    Rounded,
    Circle
}
