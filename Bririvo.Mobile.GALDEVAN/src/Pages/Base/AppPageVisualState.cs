/*
 * Visual states a page can show; an unset value is Default.
 */
namespace Bririvo.Mobile.GALDEVAN.Pages.Base;

public enum AppPageVisualState
{
    Default,
    Loading,
    AccessDenied
}
