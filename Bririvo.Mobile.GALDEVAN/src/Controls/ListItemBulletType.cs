/*
 * Bullet kinds for list items; an unset value is Image, not None, since Image comes first.
 */
namespace Bririvo.Mobile.GALDEVAN.Controls;

public enum ListItemBulletType
{
    Image,
    Icon,
    None
}
