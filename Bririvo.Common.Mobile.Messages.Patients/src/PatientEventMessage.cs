/*
 * Carries a PatientEventMessageType as the Value of a toolkit ValueChangedMessage, for sending
 * through the MVVM messenger.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace Bririvo.Common.Mobile.Messages.Patients;

public class PatientEventMessage(PatientEventMessageType type) : ValueChangedMessage<PatientEventMessageType>(type);
