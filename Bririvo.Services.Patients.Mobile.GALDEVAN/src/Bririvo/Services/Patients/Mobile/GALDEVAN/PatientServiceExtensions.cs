/*
 * Keeps a demo-mode flag shared by all IPatientService instances and broadcasts a
 * PatientEventMessage when it changes; PatientService turns it off on sign-in.
 */
using CommunityToolkit.Mvvm.Messaging;
using Bririvo.Common;
using Bririvo.Common.Mobile.Messages.Patients;
using Bririvo.Services.Patients.Abstractions;
using Bririvo.Services.Patients.Mobile.Abstractions;

namespace Bririvo.Services.Patients.Mobile.GALDEVAN
{
    public static class PatientServiceExtensions
    {
        /// <summary>
        /// Static, so one value serves every patient service; the extension receiver is never read.
        /// </summary>
        private static bool _isDemoMode;

        public static bool GetIsDemoMode(this IPatientService patientService)
        {
            return _isDemoMode;
        }

        public static void SetIsDemoMode(this IPatientService patientService, bool isEnabled)
        {
            // Sends a message only on a real change: calling SetIsDemoMode(true) twice sends one
            // PatientDemoModeEnabled message.
            if (_isDemoMode != isEnabled)
            {
                _isDemoMode = isEnabled;
                WeakReferenceMessenger.Default.Send(new PatientEventMessage(isEnabled ? 
                    PatientEventMessageType.PatientDemoModeEnabled : 
                    PatientEventMessageType.PatientDemoModeDisabled));
            }
        }
    }
}
