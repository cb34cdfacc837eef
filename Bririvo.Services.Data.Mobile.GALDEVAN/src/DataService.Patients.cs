/*
 * Maps each patient operation of IPatients onto one of three generic calls on the shared
 * _dataService. GetDataAsync returns structured results, DownloadBytesAsync returns raw bytes such
 * as PDFs and QR images, and DeleteDataFromCacheAsync drops stored results. Every method builds a
 * ClientRequest from the statically imported Site API types, filled only with the values the
 * caller passes, and awaits with ConfigureAwait(false) so the continuation does not need the
 * caller's context. The cached fetches differ only in their lifetime and flag arguments. Each
 * delete method rebuilds the exact request type and fields a fetch uses, so a change to one
 * request shape must be mirrored in its delete counterpart.
 */
using Bririvo.Common;
using Bririvo.Services.Data.Mobile.Abstractions;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Bririvo.Services.Patients.Abstractions;
using static Bririvo.Site.Api.Abstractions.Data.Patients;
using static Bririvo.Site.Api.Abstractions.Data.Patients.CancelPatientAppointment;
using static Bririvo.Site.Api.Abstractions.Data.Patients.GetAvailableContracts;
using static Bririvo.Site.Api.Abstractions.Data.Patients.GetDemoPatientAcquirings;
using static Bririvo.Site.Api.Abstractions.Data.Patients.GetDemoPatientAppointments;
using static Bririvo.Site.Api.Abstractions.Data.Patients.GetDemoPatientConsultations;
using static Bririvo.Site.Api.Abstractions.Data.Patients.GetDemoPatientContract;
using static Bririvo.Site.Api.Abstractions.Data.Patients.GetDemoPatientEndoscopyStudies;
using static Bririvo.Site.Api.Abstractions.Data.Patients.GetDemoPatientEpicrises;
using static Bririvo.Site.Api.Abstractions.Data.Patients.GetDemoPatientFunctionalStudies;
using static Bririvo.Site.Api.Abstractions.Data.Patients.GetDemoPatientHistologyStudies;
using static Bririvo.Site.Api.Abstractions.Data.Patients.GetDemoPatientLabStudies;
using static Bririvo.Site.Api.Abstractions.Data.Patients.GetDemoPatientManipulations;
using static Bririvo.Site.Api.Abstractions.Data.Patients.GetDemoPatientOrders;
using static Bririvo.Site.Api.Abstractions.Data.Patients.GetDemoPatientPayments;
using static Bririvo.Site.Api.Abstractions.Data.Patients.GetDemoPatientPrescriptions;
using static Bririvo.Site.Api.Abstractions.Data.Patients.GetDemoPatientQrPassImage;
using static Bririvo.Site.Api.Abstractions.Data.Patients.GetDemoPatientRayStudies;
using static Bririvo.Site.Api.Abstractions.Data.Patients.GetPatientAcquirings;
using static Bririvo.Site.Api.Abstractions.Data.Patients.GetPatientAppointments;
using static Bririvo.Site.Api.Abstractions.Data.Patients.GetPatientConsultationPdf;
using static Bririvo.Site.Api.Abstractions.Data.Patients.GetPatientEndoscopyStudyPdf;
using static Bririvo.Site.Api.Abstractions.Data.Patients.GetPatientEpicrisePdf;
using static Bririvo.Site.Api.Abstractions.Data.Patients.GetPatientFunctionalStudies;
using static Bririvo.Site.Api.Abstractions.Data.Patients.GetPatientFunctionalStudyPdf;
using static Bririvo.Site.Api.Abstractions.Data.Patients.GetPatientHistologyStudies;
using static Bririvo.Site.Api.Abstractions.Data.Patients.GetPatientHistologyStudyPdf;
using static Bririvo.Site.Api.Abstractions.Data.Patients.GetPatientLabStudies;
using static Bririvo.Site.Api.Abstractions.Data.Patients.GetPatientLabStudyPdf;
using static Bririvo.Site.Api.Abstractions.Data.Patients.GetPatientManipulations;
using static Bririvo.Site.Api.Abstractions.Data.Patients.GetPatientManipulationPdf;
using static Bririvo.Site.Api.Abstractions.Data.Patients.GetPatientOrders;
using static Bririvo.Site.Api.Abstractions.Data.Patients.GetPatientPayments;
using static Bririvo.Site.Api.Abstractions.Data.Patients.GetPatientPrescriptions;
using static Bririvo.Site.Api.Abstractions.Data.Patients.GetPatientQrPassImage;
using static Bririvo.Site.Api.Abstractions.Data.Patients.GetPatientRayStudies;
using static Bririvo.Site.Api.Abstractions.Data.Patients.GetPatientRayStudyPdf;
using static Bririvo.Site.Api.Abstractions.Data.Patients.SwitchCard;

namespace Bririvo.Services.Data.Mobile.GALDEVAN;

public partial class DataService //.Patients
{
    public partial class PatientsImpl : IPatients
    {
        /// <summary>
        /// The empty request ties this result to no patient id. It is kept for 10 minutes, far
        /// shorter than the 7 and 30 day lifetimes below, and it passes true in the third and fifth
        /// positions like the per-patient fetches. The refresh flag goes straight through to
        /// GetDataAsync. DeletePatientContractsFromCache targets this same empty request, so the
        /// two stay matched only while neither adds a field.
        /// </summary>
        public async Task<MethodResult<GetAvailableContracts.Result>> GetAvailableContracts(bool refresh) => 
            await _dataService.GetDataAsync<GetAvailableContracts.ClientRequest, MethodResult<GetAvailableContracts.Result>>(
                new(),
                TimeSpan.FromMinutes(10.0),
                true,
                refresh,
                true)
            .ConfigureAwait(false);

        /// <summary>
        /// This changes state on the server, yet it goes through GetDataAsync like a read. It
        /// takes the uncached overload and sends the user's cookies.
        /// </summary>
        public async Task<MethodResult<bool>> SwitchCard(PatientCard card) =>
            await _dataService.GetDataAsync<SwitchCard.ClientRequest, MethodResult<bool>>(
                new() { Card = card }, enableCookies: true)
            .ConfigureAwait(false);

        /// <summary>
        /// Cancelling also goes through the uncached GetDataAsync with the user's cookies. The request carries both ids, and the result is a
        /// MethodResult&lt;bool&gt;, not a data payload.
        /// </summary>
        public async Task<MethodResult<bool>> CancelPatientAppointment(Guid patientId, Guid scheduleId) =>
            await _dataService.GetDataAsync<CancelPatientAppointment.ClientRequest, MethodResult<bool>>(
                new() { PatientId = patientId, ScheduleId = scheduleId }, enableCookies: true)
            .ConfigureAwait(false);

        /// <summary>
        /// All demo fetches below share one shape: an empty request, a 30 day lifetime,
        /// not user-dependent and no cookies. A new demo endpoint
        /// should pass the same four values unless it deliberately differs.
        /// </summary>
        public async Task<MethodResult<PatientContract>> GetDemoPatientContract(bool refresh) =>
            await _dataService.GetDataAsync<GetDemoPatientContract.ClientRequest, MethodResult<PatientContract>>(
                new(),
                TimeSpan.FromDays(30),
                false,
                refresh,
                false)
            .ConfigureAwait(false);

        /// <summary>
        /// Demo acquirings take no patient id, so refresh is the caller's only input. Setting it to
        /// true is the only way to get newer data before the 30 days run out.
        /// </summary>
        public async Task<MethodResult<GetDemoPatientAcquirings.Result>> GetDemoPatientAcquirings(bool refresh) =>
            await _dataService.GetDataAsync<GetDemoPatientAcquirings.ClientRequest, MethodResult<GetDemoPatientAcquirings.Result>>(
                new(),
                TimeSpan.FromDays(30),
                false,
                refresh,
                false)
            .ConfigureAwait(false);

        /// <summary>
        /// Demo appointments are fetched with the same fixed arguments as the contract above. Only
        /// the request and result type parameters change between demo methods.
        /// </summary>
        public async Task<MethodResult<GetDemoPatientAppointments.Result>> GetDemoPatientAppointments(bool refresh) =>
            await _dataService.GetDataAsync<GetDemoPatientAppointments.ClientRequest, MethodResult<GetDemoPatientAppointments.Result>>(
                new(),
                TimeSpan.FromDays(30),
                false,
                refresh,
                false)
            .ConfigureAwait(false);

        /// <summary>
        /// Demo consultations are read-only here, and no method in this class deletes them from the
        /// cache. A stored copy is replaced only through refresh or once its lifetime ends.
        /// </summary>
        public async Task<MethodResult<GetDemoPatientConsultations.Result>> GetDemoPatientConsultations(bool refresh) =>
            await _dataService.GetDataAsync<GetDemoPatientConsultations.ClientRequest, MethodResult<GetDemoPatientConsultations.Result>>(
                new(),
                TimeSpan.FromDays(30),
                false,
                refresh,
                false)
            .ConfigureAwait(false);

        /// <summary>
        /// Demo endoscopy studies come back as a MethodResult, so a failure arrives inside the
        /// result rather than as a thrown exception, as far as this method goes. This method adds
        /// no handling of its own.
        /// </summary>
        public async Task<MethodResult<GetDemoPatientEndoscopyStudies.Result>> GetDemoPatientEndoscopyStudies(bool refresh) =>
            await _dataService.GetDataAsync<GetDemoPatientEndoscopyStudies.ClientRequest, MethodResult<GetDemoPatientEndoscopyStudies.Result>>(
                new(),
                TimeSpan.FromDays(30),
                false,
                refresh,
                false)
            .ConfigureAwait(false);

        /// <summary>
        /// Demo epicrises use the 30 day lifetime passed as TimeSpan.FromDays(30). Changing it here
        /// changes only this endpoint, not the other demo calls.
        /// </summary>
        public async Task<MethodResult<GetDemoPatientEpicrises.Result>> GetDemoPatientEpicrises(bool refresh) =>
            await _dataService.GetDataAsync<GetDemoPatientEpicrises.ClientRequest, MethodResult<GetDemoPatientEpicrises.Result>>(
                new(),
                TimeSpan.FromDays(30),
                false,
                refresh,
                false)
            .ConfigureAwait(false);

        /// <summary>
        /// Demo functional studies pair with GetPatientFunctionalStudies below. The demo call sends
        /// an empty request and false flags, while the patient call sends the id and true flags.
        /// </summary>
        public async Task<MethodResult<GetDemoPatientFunctionalStudies.Result>> GetDemoPatientFunctionalStudies(bool refresh) =>
            await _dataService.GetDataAsync<GetDemoPatientFunctionalStudies.ClientRequest, MethodResult<GetDemoPatientFunctionalStudies.Result>>(
                new(),
                TimeSpan.FromDays(30),
                false,
                refresh,
                false)
            .ConfigureAwait(false);

        /// <summary>
        /// Demo histology studies follow the demo pattern. Their PDF download exists only for a
        /// real patient, through GetPatientHistologyStudyPdf, which needs both a patient id and a
        /// study id.
        /// </summary>
        public async Task<MethodResult<GetDemoPatientHistologyStudies.Result>> GetDemoPatientHistologyStudies(bool refresh) =>
            await _dataService.GetDataAsync<GetDemoPatientHistologyStudies.ClientRequest, MethodResult<GetDemoPatientHistologyStudies.Result>>(
                new(),
                TimeSpan.FromDays(30),
                false,
                refresh,
                false)
            .ConfigureAwait(false);

        /// <summary>
        /// Demo lab studies use the empty request. The matching real-patient PDF is addressed by
        /// study name and date rather than a Guid.
        /// </summary>
        public async Task<MethodResult<GetDemoPatientLabStudies.Result>> GetDemoPatientLabStudies(bool refresh) =>
            await _dataService.GetDataAsync<GetDemoPatientLabStudies.ClientRequest, MethodResult<GetDemoPatientLabStudies.Result>>(
                new(),
                TimeSpan.FromDays(30),
                false,
                refresh,
                false)
            .ConfigureAwait(false);

        /// <summary>
        /// Demo manipulations use the same five arguments as the other demo fetches. The generic
        /// type arguments decide which endpoint and result type GetDataAsync works with.
        /// </summary>
        public async Task<MethodResult<GetDemoPatientManipulations.Result>> GetDemoPatientManipulations(bool refresh) =>
            await _dataService.GetDataAsync<GetDemoPatientManipulations.ClientRequest, MethodResult<GetDemoPatientManipulations.Result>>(
                new(),
                TimeSpan.FromDays(30),
                false,
                refresh,
                false)
            .ConfigureAwait(false);

        /// <summary>
        /// Demo orders carry no pay token, unlike GetPatientOrders, whose request has a PayToken
        /// field.
        /// </summary>
        public async Task<MethodResult<GetDemoPatientOrders.Result>> GetDemoPatientOrders(bool refresh) =>
            await _dataService.GetDataAsync<GetDemoPatientOrders.ClientRequest, MethodResult<GetDemoPatientOrders.Result>>(
                new(),
                TimeSpan.FromDays(30),
                false,
                refresh,
                false)
            .ConfigureAwait(false);

        /// <summary>
        /// Demo payments have no cache-delete counterpart, unlike real patient payments, which
        /// DeletePatientPaymentsFromCache can clear.
        /// </summary>
        public async Task<MethodResult<GetDemoPatientPayments.Result>> GetDemoPatientPayments(bool refresh) =>
            await _dataService.GetDataAsync<GetDemoPatientPayments.ClientRequest, MethodResult<GetDemoPatientPayments.Result>>(
                new(),
                TimeSpan.FromDays(30),
                false,
                refresh,
                false)
            .ConfigureAwait(false);

        /// <summary>
        /// Demo prescriptions come back wrapped in MethodResult, like every GetDataAsync call in
        /// this class. The refresh argument is forwarded unchanged.
        /// </summary>
        public async Task<MethodResult<GetDemoPatientPrescriptions.Result>> GetDemoPatientPrescriptions(bool refresh) =>
            await _dataService.GetDataAsync<GetDemoPatientPrescriptions.ClientRequest, MethodResult<GetDemoPatientPrescriptions.Result>>(
                new(),
                TimeSpan.FromDays(30),
                false,
                refresh,
                false)
            .ConfigureAwait(false);

        /// <summary>
        /// Demo ray studies are the last demo fetch. The demo QR pass further down is a byte
        /// download and takes no lifetime.
        /// </summary>
        public async Task<MethodResult<GetDemoPatientRayStudies.Result>> GetDemoPatientRayStudies(bool refresh) =>
            await _dataService.GetDataAsync<GetDemoPatientRayStudies.ClientRequest, MethodResult<GetDemoPatientRayStudies.Result>>(
                new(),
                TimeSpan.FromDays(30),
                false,
                refresh,
                false)
            .ConfigureAwait(false);

        /// <summary>
        /// Per-patient fetches use a 7 day lifetime, are user-dependent and send the user's
        /// cookies, unlike the demo calls.
        /// </summary>
        public async Task<MethodResult<GetPatientFunctionalStudies.Result>> GetPatientFunctionalStudies(Guid patientId, bool refresh) =>
            await _dataService.GetDataAsync<GetPatientFunctionalStudies.ClientRequest, MethodResult<GetPatientFunctionalStudies.Result>>(
                new() { PatientId = patientId },
                TimeSpan.FromDays(7),
                true,
                refresh,
                true)
            .ConfigureAwait(false);

        /// <summary>
        /// Histology results depend only on PatientId. Calling with a different patient id builds a
        /// different request, so one patient's data is not asked for with another's id.
        /// </summary>
        public async Task<MethodResult<GetPatientHistologyStudies.Result>> GetPatientHistologyStudies(Guid patientId, bool refresh) =>
            await _dataService.GetDataAsync<GetPatientHistologyStudies.ClientRequest, MethodResult<GetPatientHistologyStudies.Result>>(
                new() { PatientId = patientId },
                TimeSpan.FromDays(7),
                true,
                refresh,
                true)
            .ConfigureAwait(false);

        /// <summary>
        /// Lab studies use the per-patient arguments. A refresh of true is forwarded as is, and
        /// with false the call keeps the decision with GetDataAsync and its 7 day lifetime.
        /// </summary>
        public async Task<MethodResult<GetPatientLabStudies.Result>> GetPatientLabStudies(Guid patientId, bool refresh) =>
            await _dataService.GetDataAsync<GetPatientLabStudies.ClientRequest, MethodResult<GetPatientLabStudies.Result>>(
                new() { PatientId = patientId },
                TimeSpan.FromDays(7),
                true,
                refresh,
                true)
            .ConfigureAwait(false);

        /// <summary>
        /// Manipulations are fetched per patient with the same five arguments as the functional and
        /// histology calls. Only the type parameters differ.
        /// </summary>
        public async Task<MethodResult<GetPatientManipulations.Result>> GetPatientManipulations(Guid patientId, bool refresh) =>
            await _dataService.GetDataAsync<GetPatientManipulations.ClientRequest, MethodResult<GetPatientManipulations.Result>>(
                new() { PatientId = patientId },
                TimeSpan.FromDays(7),
                true,
                refresh,
                true)
            .ConfigureAwait(false);

        /// <summary>
        /// PayToken is nullable and placed in the request unchanged, so a null token and a set
        /// token give two different request values for the same patient. Any delete for orders
        /// would need to build the same pair to match.
        /// </summary>
        public async Task<MethodResult<GetPatientOrders.Result>> GetPatientOrders(Guid patientId, string? payToken, bool refresh) =>
            await _dataService.GetDataAsync<GetPatientOrders.ClientRequest, MethodResult<GetPatientOrders.Result>>(
                new() { PatientId = patientId, PayToken = payToken },
                TimeSpan.FromDays(7),
                true,
                refresh,
                true)
            .ConfigureAwait(false);

        /// <summary>
        /// DeletePatientPaymentsFromCache clears it with the same request shape, so keep the
        /// PatientId field in step between the two.
        /// </summary>
        public async Task<MethodResult<GetPatientPayments.Result>> GetPatientPayments(Guid patientId, bool refresh) =>
            await _dataService.GetDataAsync<GetPatientPayments.ClientRequest, MethodResult<GetPatientPayments.Result>>(
                new() { PatientId = patientId },
                TimeSpan.FromDays(7),
                true,
                refresh,
                true)
            .ConfigureAwait(false);

        /// <summary>
        /// Prescriptions follow the per-patient pattern. The request holds PatientId only, so
        /// Guid.Empty is sent as is if a caller passes it.
        /// </summary>
        public async Task<MethodResult<GetPatientPrescriptions.Result>> GetPatientPrescriptions(Guid patientId, bool refresh) =>
            await _dataService.GetDataAsync<GetPatientPrescriptions.ClientRequest, MethodResult<GetPatientPrescriptions.Result>>(
                new() { PatientId = patientId },
                TimeSpan.FromDays(7),
                true,
                refresh,
                true)
            .ConfigureAwait(false);

        /// <summary>
        /// Ray studies are the last cached per-patient fetch. The PDF methods below use
        /// DownloadBytesAsync and take no lifetime or refresh argument.
        /// </summary>
        public async Task<MethodResult<GetPatientRayStudies.Result>> GetPatientRayStudies(Guid patientId, bool refresh) =>
            await _dataService.GetDataAsync<GetPatientRayStudies.ClientRequest, MethodResult<GetPatientRayStudies.Result>>(
                new() { PatientId = patientId },
                TimeSpan.FromDays(7),
                true,
                refresh,
                true)
            .ConfigureAwait(false);

        /// <summary>
        /// The consultation PDF needs both the patient id and the consultation id in the request.
        /// The method returns whatever byte array DownloadBytesAsync gives, null included, so
        /// callers must check for null before use.
        /// </summary>
        public async Task<byte[]?> GetPatientConsultationPdf(Guid patientId, Guid consultationId) =>
            await _dataService.DownloadBytesAsync<GetPatientConsultationPdf.ClientRequest>(new() { PatientId = patientId, ConsultationId = consultationId })
            .ConfigureAwait(false);

        /// <summary>
        /// The endoscopy PDF is addressed by patient and study id. The study id field is named
        /// StudyId, as in the other study PDF requests.
        /// </summary>
        public async Task<byte[]?> GetPatientEndoscopyStudyPdf(Guid patientId, Guid studyId) =>
            await _dataService.DownloadBytesAsync<GetPatientEndoscopyStudyPdf.ClientRequest>(new() { PatientId = patientId, StudyId = studyId })
            .ConfigureAwait(false);

        /// <summary>
        /// The epicrise PDF request uses an EpicriseId field, not StudyId. A possibly null byte
        /// array is passed back unchanged.
        /// </summary>
        public async Task<byte[]?> GetPatientEpicrisePdf(Guid patientId, Guid epicriseId) =>
            await _dataService.DownloadBytesAsync<GetPatientEpicrisePdf.ClientRequest>(new() { PatientId = patientId, EpicriseId = epicriseId })
            .ConfigureAwait(false);

        /// <summary>
        /// The functional study PDF pairs a patient id with a study id, most likely one taken from
        /// a GetPatientFunctionalStudies result.
        /// </summary>
        public async Task<byte[]?> GetPatientFunctionalStudyPdf(Guid patientId, Guid studyId) =>
            await _dataService.DownloadBytesAsync<GetPatientFunctionalStudyPdf.ClientRequest>(new() { PatientId = patientId, StudyId = studyId })
            .ConfigureAwait(false);

        /// <summary>
        /// The histology PDF is downloaded without cache arguments, and this method leaves
        /// enableCookies at its default.
        /// </summary>
        public async Task<byte[]?> GetPatientHistologyStudyPdf(Guid patientId, Guid studyId) =>
            await _dataService.DownloadBytesAsync<GetPatientHistologyStudyPdf.ClientRequest>(new() { PatientId = patientId, StudyId = studyId })
            .ConfigureAwait(false);

        /// <summary>
        /// A lab study is identified by name and date instead of a Guid. Any difference in the
        /// DateTime, including its time part, or in the string makes a different request.
        /// </summary>
        public async Task<byte[]?> GetPatientLabStudyPdf(Guid patientId, string studyName, DateTime studyDate) =>
            await _dataService.DownloadBytesAsync<GetPatientLabStudyPdf.ClientRequest>(new() { PatientId = patientId, StudyName = studyName, StudyDate = studyDate })
            .ConfigureAwait(false);

        /// <summary>
        /// The manipulation PDF request carries ManipulationId alongside PatientId and returns
        /// nullable bytes.
        /// </summary>
        public async Task<byte[]?> GetPatientManipulationPdf(Guid patientId, Guid manipulationId) =>
            await _dataService.DownloadBytesAsync<GetPatientManipulationPdf.ClientRequest>(new() { PatientId = patientId, ManipulationId = manipulationId })
            .ConfigureAwait(false);

        /// <summary>
        /// The ray study PDF request uses StudyId. It is the last of the PDF downloads that share
        /// one argument pattern.
        /// </summary>
        public async Task<byte[]?> GetPatientRayStudyPdf(Guid patientId, Guid studyId) =>
            await _dataService.DownloadBytesAsync<GetPatientRayStudyPdf.ClientRequest>(new() { PatientId = patientId, StudyId = studyId })
            .ConfigureAwait(false);

        /// <summary>
        /// The patient QR pass needs only the patient id. It leaves enableCookies at
        /// DownloadBytesAsync's default.
        /// </summary>
        public async Task<byte[]?> GetPatientQrPassImage(Guid patientId) =>
            await _dataService.DownloadBytesAsync<GetPatientQrPassImage.ClientRequest>(new() { PatientId = patientId })
            .ConfigureAwait(false);

        /// <summary>
        /// The demo QR pass is requested with enableCookies: false, matching the demo
        /// data fetches. GetPatientQrPassImage leaves that argument at its default and needs a
        /// patient id.
        /// </summary>
        public async Task<byte[]?> GetDemoPatientQrPassImage() =>
            await _dataService.DownloadBytesAsync<GetDemoPatientQrPassImage.ClientRequest>(new(), enableCookies: false)
            .ConfigureAwait(false);

        /// <summary>
        /// Clears stored acquirings by rebuilding the request with only PatientId. The id must
        /// equal the one used when the entry was stored, or nothing matching is removed.
        /// </summary>
        public async Task DeletePatientAcquiringsFromCache(Guid patientId) =>
            await _dataService.DeleteDataFromCacheAsync<GetPatientAcquirings.ClientRequest>(new() { PatientId = patientId })
            .ConfigureAwait(false);

        /// <summary>
        /// Clears stored appointments with a PatientId-only request. Calling this after
        /// CancelPatientAppointment lets the next read fetch the updated list instead of the stored
        /// one.
        /// </summary>
        public async Task DeletePatientAppointmentsFromCache(Guid patientId) =>
            await _dataService.DeleteDataFromCacheAsync<GetPatientAppointments.ClientRequest>(new() { PatientId = patientId })
            .ConfigureAwait(false);

        /// <summary>
        /// Clears the contracts list by sending the same empty request that GetAvailableContracts
        /// sends. Since that request has no fields, no patient id is involved in choosing which
        /// entry to drop.
        /// </summary>
        public async Task DeletePatientContractsFromCache() =>
            await _dataService.DeleteDataFromCacheAsync<GetAvailableContracts.ClientRequest>(new())
            .ConfigureAwait(false);

        /// <summary>
        /// Uses the same request type and PatientId that GetPatientPayments sends, so this is the
        /// matching way to drop that stored entry for one patient.
        /// </summary>
        public async Task DeletePatientPaymentsFromCache(Guid patientId) =>
            await _dataService.DeleteDataFromCacheAsync<GetPatientPayments.ClientRequest>(new() { PatientId = patientId })
            .ConfigureAwait(false);
    }
}
