/*
 * Four states of a patient data list item; an unset value is Default.
 */
namespace Bririvo.Mobile.GALDEVAN.Controls;

public enum PatientDataListItemState
{
    Default,
    Pending,
    Completed,
    Defect
}
