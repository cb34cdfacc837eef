/*
 * Names seven agreement kinds; an unset value is AppointmentMemo, the first member.
 */
namespace Bririvo.Mobile.GALDEVAN.Controls;

public enum CheckAgreementType
{
    AppointmentMemo,
    CarPass,
    DMS,
    HospitalPrepay,
    NoCovid,
    OnlineQuestions,
    PersonalData
}
