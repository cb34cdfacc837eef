/*
 * Two item kinds a page model can hold; an unset value is Employee.
 */
namespace Bririvo.Mobile.GALDEVAN.Pages;

public enum PolyPageModelItemType
{
    Employee,
    Diagnostic
}
