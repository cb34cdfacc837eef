/*
 * Service of the signed-in patient. It covers whether the user is a patient, the current and
 * available contracts, and switching between them by card. It also loads the patient's records,
 * such as appointments, studies, epicrises, payments and prescriptions, and each loader takes a
 * refresh flag. GetIsNewDataAvailableAsync checks one data category for new data.
 * CancelAppointmentAsync cancels by schedule id, and the two Clear methods drop cached appointment
 * data and payment-related data.
 */
using Bririvo.Common;
using Bririvo.Services.Patients.Abstractions;

namespace Bririvo.Services.Patients.Mobile.Abstractions;

/// <summary>
/// The signed-in patient's contracts and data; the loaders read the current contract's patient.
/// </summary>
public interface IPatientService : IPatientServiceBase
{
    Task<bool> GetIsPatientAsync();
    /// <summary>
    /// May give null when the user has no current contract.
    /// </summary>
    Task<PatientContract?> GetCurrentContractAsync(bool refresh = false);
    Task<List<PatientContract>> GetAvailableContractsAsync(bool refresh = false);
    /// <summary>
    /// Success or failure comes back through MethodResult, not as an exception.
    /// </summary>
    Task<MethodResult<bool>> SwitchCardAsync(PatientCard card);
    Task<List<PatientDataCategory>> GetDataCategoriesAsync(bool refresh);
    Task<bool> GetIsNewDataAvailableAsync(PatientDataCategoryType categoryType);
    Task<List<PatientAcquiring>> GetAcquiringsAsync(bool refresh);
    Task<List<PatientAppointment>> GetAppointmentsAsync(bool refresh);
    Task<List<PatientConsultation>> GetConsultationsAsync(bool refresh);
    Task<List<PatientDeviceStudy>> GetEndoscopyStudiesAsync(bool refresh);
    Task<List<PatientEpicrise>> GetEpicrisesAsync(bool refresh);
    Task<List<PatientDeviceStudy>> GetFunctionalStudiesAsync(bool refresh);
    Task<List<PatientHistologyStudy>> GetHistologyStudiesAsync(bool refresh);
    Task<List<PatientLabStudy>> GetLabStudiesAsync(bool refresh);
    Task<List<PatientManipulation>> GetManipulationsAsync(bool refresh);
    Task<List<PatientPayment>> GetPaymentsAsync(bool refresh);
    Task<List<PatientPrescription>> GetPrescriptionsAsync(bool refresh);
    Task<List<PatientDeviceStudy>> GetRayStudiesAsync(bool refresh);
    Task<MethodResult<bool>> CancelAppointmentAsync(Guid scheduleId);
    Task ClearAppointmentsCacheAsync();
    Task ClearPaymentRelatedCacheAsync();
}
