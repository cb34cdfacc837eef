/*
 * Comment emphasis for patient data list items; zero maps to Default.
 */
namespace Bririvo.Mobile.GALDEVAN.Controls;

public enum PatientDataListItemCommentType
{
    Default,
    Important
}
