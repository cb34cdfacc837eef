/*
 * Patient event kinds carried by PatientEventMessage: demo mode turned on or off.
 */
namespace Bririvo.Common.Mobile.Messages.Patients;

public enum PatientEventMessageType
{
	PatientDemoModeEnabled,
	PatientDemoModeDisabled
}
