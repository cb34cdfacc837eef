/*
 * Declares the patient-data surface: lists, PDF documents and QR pass images for a patient
 * identified by Guid, demo variants that take no patient id, plus cache removal, appointment
 * cancellation, card switching and marking data categories as viewed. Most queries take a refresh
 * flag and return MethodResult around nested Result types of the imported Patients class. The
 * document and image methods return raw byte arrays with no MethodResult wrapper and no refresh
 * flag.
 */
using Bririvo.Common;
using Bririvo.Services.Patients.Abstractions;
using static Bririvo.Site.Api.Abstractions.Data.Patients;

namespace Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions
{
    public interface IPatients
    {
        /// <summary>
        /// Both the patient and the schedule entry are identified by Guid, and the outcome comes
        /// back as MethodResult&lt;bool&gt;.
        /// </summary>
        Task<MethodResult<bool>> CancelPatientAppointment(Guid patientId, Guid scheduleId);
        /// <summary>
        /// The cache-removal methods return a bare Task with no result value, so callers cannot
        /// learn from them whether anything was removed.
        /// </summary>
        Task DeletePatientAcquiringsFromCache(Guid patientId);
        Task DeletePatientAppointmentsFromCache(Guid patientId);
        /// <summary>
        /// Unlike the other cache-removal methods, this one takes no patient id.
        /// </summary>
        Task DeletePatientContractsFromCache();
        Task DeletePatientPaymentsFromCache(Guid patientId);
        /// <summary>
        /// Takes only the refresh flag, with no patient id.
        /// </summary>
        Task<MethodResult<GetAvailableContracts.Result>> GetAvailableContracts(bool refresh);
        /// <summary>
        /// Most GetDemoPatient methods mirror a GetPatient method for the same kind of data but
        /// drop the patient id parameter.
        /// </summary>
        Task<MethodResult<GetDemoPatientAcquirings.Result>> GetDemoPatientAcquirings(bool refresh);
        Task<MethodResult<GetDemoPatientAppointments.Result>> GetDemoPatientAppointments(bool refresh);
        Task<MethodResult<GetDemoPatientConsultations.Result>> GetDemoPatientConsultations(bool refresh);
        /// <summary>
        /// Returns a PatientContract directly instead of a nested Result type.
        /// </summary>
        Task<MethodResult<PatientContract>> GetDemoPatientContract(bool refresh);
        Task<MethodResult<GetDemoPatientEndoscopyStudies.Result>> GetDemoPatientEndoscopyStudies(bool refresh);
        Task<MethodResult<GetDemoPatientEpicrises.Result>> GetDemoPatientEpicrises(bool refresh);
        Task<MethodResult<GetDemoPatientFunctionalStudies.Result>> GetDemoPatientFunctionalStudies(bool refresh);
        Task<MethodResult<GetDemoPatientHistologyStudies.Result>> GetDemoPatientHistologyStudies(bool refresh);
        Task<MethodResult<GetDemoPatientLabStudies.Result>> GetDemoPatientLabStudies(bool refresh);
        Task<MethodResult<GetDemoPatientManipulations.Result>> GetDemoPatientManipulations(bool refresh);
        /// <summary>
        /// The demo orders query also omits the payToken that GetPatientOrders takes.
        /// </summary>
        Task<MethodResult<GetDemoPatientOrders.Result>> GetDemoPatientOrders(bool refresh);
        Task<MethodResult<GetDemoPatientPayments.Result>> GetDemoPatientPayments(bool refresh);
        Task<MethodResult<GetDemoPatientPrescriptions.Result>> GetDemoPatientPrescriptions(bool refresh);
        Task<byte[]> GetDemoPatientQrPassImage();
        Task<MethodResult<GetDemoPatientRayStudies.Result>> GetDemoPatientRayStudies(bool refresh);
        Task<MethodResult<GetPatientAcquirings.Result>> GetPatientAcquirings(Guid patientId, bool refresh);
        Task<MethodResult<GetPatientAppointments.Result>> GetPatientAppointments(Guid patientId, bool refresh);
        /// <summary>
        /// Most PDF methods pair the patient id with the Guid of one document and return its bytes
        /// directly.
        /// </summary>
        Task<byte[]> GetPatientConsultationPdf(Guid patientId, Guid consultationId);
        Task<MethodResult<GetPatientConsultations.Result>> GetPatientConsultations(Guid patientId, bool refresh);
        /// <summary>
        /// UpdateDataCategoryViewed takes a PatientDataCategoryType together with the same kind of
        /// patient Guid used here.
        /// </summary>
        Task<MethodResult<GetPatientDataCategories.Result>> GetPatientDataCategories(Guid patientId, bool refresh);
        Task<MethodResult<GetPatientEndoscopyStudies.Result>> GetPatientEndoscopyStudies(Guid patientId, bool refresh);
        Task<byte[]> GetPatientEndoscopyStudyPdf(Guid patientId, Guid studyId);
        Task<MethodResult<GetPatientEpicrises.Result>> GetPatientEpicrises(Guid patientId, bool refresh);
        Task<byte[]> GetPatientEpicrisePdf(Guid patientId, Guid epicriseId);
        Task<MethodResult<GetPatientFunctionalStudies.Result>> GetPatientFunctionalStudies(Guid patientId, bool refresh);
        Task<byte[]> GetPatientFunctionalStudyPdf(Guid patientId, Guid studyId);
        Task<MethodResult<GetPatientHistologyStudies.Result>> GetPatientHistologyStudies(Guid patientId, bool refresh);
        Task<byte[]> GetPatientHistologyStudyPdf(Guid patientId, Guid studyId);
        Task<MethodResult<GetPatientLabStudies.Result>> GetPatientLabStudies(Guid patientId, bool refresh);
        /// <summary>
        /// Lab study PDFs are selected by study name and date instead of by a Guid.
        /// </summary>
        Task<byte[]> GetPatientLabStudyPdf(Guid patientId, string studyName, DateTime studyDate);
        Task<MethodResult<GetPatientManipulations.Result>> GetPatientManipulations(Guid patientId, bool refresh);
        Task<byte[]> GetPatientManipulationPdf(Guid patientId, Guid manipulationId);
        /// <summary>
        /// payToken is the only argument in any patient list query besides the patient id and the
        /// refresh flag.
        /// </summary>
        Task<MethodResult<GetPatientOrders.Result>> GetPatientOrders(Guid patientId, string payToken, bool refresh);
        Task<MethodResult<GetPatientPayments.Result>> GetPatientPayments(Guid patientId, bool refresh);
        Task<MethodResult<GetPatientPrescriptions.Result>> GetPatientPrescriptions(Guid patientId, bool refresh);
        Task<byte[]> GetPatientQrPassImage(Guid patientId);
        Task<MethodResult<GetPatientRayStudies.Result>> GetPatientRayStudies(Guid patientId, bool refresh);
        Task<byte[]> GetPatientRayStudyPdf(Guid patientId, Guid studyId);
        /// <summary>
        /// Takes a PatientCard alone, with no patient Guid, and reports its outcome as
        /// MethodResult&lt;bool&gt;.
        /// </summary>
        Task<MethodResult<bool>> SwitchCard(PatientCard card);
        Task<MethodResult<bool>> UpdateDataCategoryViewed(Guid patientId, PatientDataCategoryType categoryType);
    }
}
