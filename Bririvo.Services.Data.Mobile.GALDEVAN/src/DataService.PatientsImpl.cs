/*
 * Forwards patient-data requests from the IPatients interface to the shared DataService, wrapping
 * each argument set in a site API request type. Every read builds a request holding only the
 * patientId and calls the five-argument GetDataAsync with a one-minute TimeSpan, true, the
 * caller's refresh flag and true. The single update call uses the two-argument overload instead.
 * The aliases above give each request and result pair a short name, and GetPatientDataCategories
 * reaches its types through the using static import and the Result alias. The only state is the
 * DataService reference held from construction.
 */
using Bririvo.Common;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using static Bririvo.Site.Api.Abstractions.Data.Patients.GetPatientDataCategories;
using Result = Bririvo.Site.Api.Abstractions.Data.Patients.GetPatientDataCategories.Result;
using GetAvailableContractsRequest = Bririvo.Site.Api.Abstractions.Data.Patients.GetAvailableContracts.ClientRequest;
using GetAvailableContractsResult = Bririvo.Site.Api.Abstractions.Data.Patients.GetAvailableContracts.Result;
using GetPatientAcquiringRequest = Bririvo.Site.Api.Abstractions.Data.Patients.GetPatientAcquirings.ClientRequest;
using GetPatientAcquiringResult = Bririvo.Site.Api.Abstractions.Data.Patients.GetPatientAcquirings.Result;
using GetPatientAppointmentsRequest = Bririvo.Site.Api.Abstractions.Data.Patients.GetPatientAppointments.ClientRequest;
using GetPatientAppointmentsResult = Bririvo.Site.Api.Abstractions.Data.Patients.GetPatientAppointments.Result;
using GetPatientConsultationsRequest = Bririvo.Site.Api.Abstractions.Data.Patients.GetPatientConsultations.ClientRequest;
using GetPatientConsultationsResult = Bririvo.Site.Api.Abstractions.Data.Patients.GetPatientConsultations.Result;
using GetPatientEndoscopyStudiesRequest = Bririvo.Site.Api.Abstractions.Data.Patients.GetPatientEndoscopyStudies.ClientRequest;
using GetPatientEndoscopyStudiesResult = Bririvo.Site.Api.Abstractions.Data.Patients.GetPatientEndoscopyStudies.Result;
using GetPatientEpicrisesRequest = Bririvo.Site.Api.Abstractions.Data.Patients.GetPatientEpicrises.ClientRequest;
using GetPatientEpicrisesResult = Bririvo.Site.Api.Abstractions.Data.Patients.GetPatientEpicrises.Result;

namespace Bririvo.Services.Data.Mobile.GALDEVAN
{
    public partial class DataService
    {
        public partial class PatientsImpl : IPatients
        {
            /// <summary>
            /// Shared by every method; PatientsImpl keeps no other state, so its behaviour is
            /// whatever this DataService does with each request.
            /// </summary>
            private DataService _dataService;
            public PatientsImpl(DataService dataService)
            {
                // Stored without a null check, so a null argument surfaces only when a method
                // first calls through _dataService.
                _dataService = dataService;
            }

            /// <summary>
            /// Categories are cached for only one minute per patientId. This keeps viewed-state
            /// changes made through UpdateDataCategoryViewed from staying stale for long.
            /// </summary>
            public async Task<MethodResult<Result>> GetPatientDataCategories(Guid patientId, bool refresh)
            {
                // ClientRequest and Result resolve to the GetPatientDataCategories types through
                // the using static import and the alias. Another using static that brings in a
                // type named ClientRequest would make this name ambiguous.
                return await _dataService.GetDataAsync<ClientRequest, MethodResult<Result>>(new ClientRequest
                {
                    PatientId = patientId
                }, TimeSpan.FromMinutes(1), true, refresh, true).ConfigureAwait(false);
            }

            /// <summary>
            /// Uses the two-argument overload with true and no cache duration, matching the pass
            /// create call. The returned bool comes from the site API.
            /// </summary>
            public async Task<MethodResult<bool>> UpdateDataCategoryViewed(Guid patientId, Services.Patients.Abstractions.PatientDataCategoryType categoryType)
            {
                // The category type is passed through unchanged. The request type is written out
                // in full because no alias exists for it, and ConfigureAwait(false) keeps the
                // continuation off the caller's synchronization context.
                return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Patients.UpdateDataCategoryViewed.ClientRequest, MethodResult<bool>>(new Site.Api.Abstractions.Data.Patients.UpdateDataCategoryViewed.ClientRequest
                {
                    PatientId = patientId
                    , CategoryType = categoryType
                }, true).ConfigureAwait(false);
            }

            /// <summary>
            /// Payments per patientId, cached for one minute with the same flags as the other
            /// patient reads.
            /// </summary>
            public async Task<MethodResult<GetPatientAcquiringResult>> GetPatientAcquirings(Guid patientId, bool refresh)
            {
                // The request and result types come from the alias pair at the top; a new read
                // follows this same shape with its own pair.
                return await _dataService.GetDataAsync<GetPatientAcquiringRequest, MethodResult<GetPatientAcquiringResult>>(new GetPatientAcquiringRequest
                {
                    PatientId = patientId
                }, TimeSpan.FromMinutes(1), true, refresh, true).ConfigureAwait(false);
            }

            /// <summary>
            /// Appointments per patientId, cached for one minute.
            /// </summary>
            public async Task<MethodResult<GetPatientAppointmentsResult>> GetPatientAppointments(Guid patientId, bool refresh)
            {
                // The caller's refresh value is forwarded unchanged as the fourth argument,
                // between the two fixed true values.
                return await _dataService.GetDataAsync<GetPatientAppointmentsRequest, MethodResult<GetPatientAppointmentsResult>>(new GetPatientAppointmentsRequest
                {
                    PatientId = patientId
                }, TimeSpan.FromMinutes(1), true, refresh, true).ConfigureAwait(false);
            }

            /// <summary>
            /// Consultations per patientId, cached for one minute.
            /// </summary>
            public async Task<MethodResult<GetPatientConsultationsResult>> GetPatientConsultations(Guid patientId, bool refresh)
            {
                // Only patientId goes into the request, so two calls with the same patientId send
                // requests with equal contents.
                return await _dataService.GetDataAsync<GetPatientConsultationsRequest, MethodResult<GetPatientConsultationsResult>>(new GetPatientConsultationsRequest
                {
                    PatientId = patientId
                }, TimeSpan.FromMinutes(1), true, refresh, true).ConfigureAwait(false);
            }

            /// <summary>
            /// Endoscopy studies per patientId, cached for one minute.
            /// </summary>
            public async Task<MethodResult<GetPatientEndoscopyStudiesResult>> GetPatientEndoscopyStudies(Guid patientId, bool refresh)
            {
                // The MethodResult from DataService is awaited and returned as it is, with no
                // mapping or checks here.
                return await _dataService.GetDataAsync<GetPatientEndoscopyStudiesRequest, MethodResult<GetPatientEndoscopyStudiesResult>>(new GetPatientEndoscopyStudiesRequest
                {
                    PatientId = patientId
                }, TimeSpan.FromMinutes(1), true, refresh, true).ConfigureAwait(false);
            }

            /// <summary>
            /// Epicrises per patientId, cached for one minute.
            /// </summary>
            public async Task<MethodResult<GetPatientEpicrisesResult>> GetPatientEpicrises(Guid patientId, bool refresh)
            {
                // Like the other reads, this returns whatever MethodResult GetDataAsync yields,
                // including any failure it reports, since nothing here inspects it.
                return await _dataService.GetDataAsync<GetPatientEpicrisesRequest, MethodResult<GetPatientEpicrisesResult>>(new GetPatientEpicrisesRequest
                {
                    PatientId = patientId
                }, TimeSpan.FromMinutes(1), true, refresh, true).ConfigureAwait(false);
            }
        }
    }
}
