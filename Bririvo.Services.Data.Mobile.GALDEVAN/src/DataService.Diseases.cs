/*
 * Disease lookups: each method wraps its single id (article, department, section, diagnostic,
 * employee, disease) or no id in a client request and passes it to the DataService given at
 * construction. Every call uses a one-day cache span, findOffline: false and isInBackground:
 * false, with only the caller's refresh flag varying. Unlike the diagnostics department lookup, no
 * method here filters a cached full list locally; each always issues its own request type.
 */
using Bririvo.Common;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Bririvo.Site.Api.Abstractions.Data.Diseases;

namespace Bririvo.Services.Data.Mobile.GALDEVAN;

public partial class DataService
{
    /// <summary>
    /// Unlike DiagnosticsImpl, this class is not partial and declares its own reference to the
    /// outer service.
    /// </summary>
    public class DiseasesImpl : IDiseases
    {
        /// <summary>
        /// Every method depends on this reference; it is only assigned in the constructor and is
        /// never null-checked before use.
        /// </summary>
        private DataService _dataService;

        /// <summary>
        /// The outer DataService instance is passed in, so all disease requests share its
        /// GetDataAsync and cache.
        /// </summary>
        public DiseasesImpl(DataService dataService) => _dataService = dataService;

        /// <summary>
        /// One disease's details are keyed by DiseaseId; GetDiagnosticsByDisease takes the same id
        /// in the other direction.
        /// </summary>
        public async Task<MethodResult<GetDiseaseDetails.Result>> GetDiseaseDetails(
            int diseaseId, bool refresh) =>
            await _dataService.GetDataAsync<GetDiseaseDetails.ClientRequest, MethodResult<GetDiseaseDetails.Result>>(
                new GetDiseaseDetails.ClientRequest
                {
                    DiseaseId = diseaseId
                },
                TimeSpan.FromDays(1),
                findOffline: false,
                refresh: refresh,
                isInBackground: false
            ).ConfigureAwait(false);

        /// <summary>
        /// The unfiltered list needs no parameters, so its request is an empty ClientRequest and
        /// only refresh changes between calls.
        /// </summary>
        public async Task<MethodResult<GetDiseases.Result>> GetDiseases(bool refresh) =>
            await _dataService.GetDataAsync<GetDiseases.ClientRequest, MethodResult<GetDiseases.Result>>(
                new GetDiseases.ClientRequest(),
                TimeSpan.FromDays(1),
                findOffline: false,
                refresh: refresh,
                isInBackground: false
            ).ConfigureAwait(false);

        public async Task<MethodResult<GetDiseasesByArticle.Result>> GetDiseasesByArticle(int articleId, bool refresh) =>
            await _dataService.GetDataAsync<GetDiseasesByArticle.ClientRequest, MethodResult<GetDiseasesByArticle.Result>>(
                new GetDiseasesByArticle.ClientRequest
                {
                    ArticleId = articleId,
                },
                TimeSpan.FromDays(1),
                findOffline: false,
                refresh: refresh,
                isInBackground: false
            ).ConfigureAwait(false);

        /// <summary>
        /// There is no cached-list shortcut, as there is for diagnostics, so a department query
        /// here always sends a DepartmentId request even if GetDiseases has cached the full list.
        /// </summary>
        public async Task<MethodResult<GetDiseasesByDepartment.Result>> GetDiseasesByDepartment(int departmentId, bool refresh) =>
            await _dataService.GetDataAsync<GetDiseasesByDepartment.ClientRequest, MethodResult<GetDiseasesByDepartment.Result>>(
                new GetDiseasesByDepartment.ClientRequest
                {
                    DepartmentId = departmentId,
                },
                TimeSpan.FromDays(1),
                findOffline: false,
                refresh: refresh,
                isInBackground: false
            ).ConfigureAwait(false);

        public async Task<MethodResult<GetDiseasesByDepartmentSection.Result>> GetDiseasesByDepartmentSection(int sectionId, bool refresh) =>
            await _dataService.GetDataAsync<GetDiseasesByDepartmentSection.ClientRequest, MethodResult<GetDiseasesByDepartmentSection.Result>>(
                new GetDiseasesByDepartmentSection.ClientRequest
                {
                    SectionId = sectionId,
                },
                TimeSpan.FromDays(1),
                findOffline: false,
                refresh: refresh,
                isInBackground: false
            ).ConfigureAwait(false);

        /// <summary>
        /// This is the reverse of GetDiagnosticsByDisease: diseases linked to one diagnostic id,
        /// cached for a day like the rest of this class.
        /// </summary>
        public async Task<MethodResult<GetDiseasesByDiagnostic.Result>> GetDiseasesByDiagnostic(int diagnosticId, bool refresh) =>
            await _dataService.GetDataAsync<GetDiseasesByDiagnostic.ClientRequest, MethodResult<GetDiseasesByDiagnostic.Result>>(
                new GetDiseasesByDiagnostic.ClientRequest
                {
                    DiagnosticId = diagnosticId,
                },
                TimeSpan.FromDays(1),
                findOffline: false,
                refresh: refresh,
                isInBackground: false
            ).ConfigureAwait(false);

        /// <summary>
        /// Diseases linked to one employee are cached per EmployeeId request under the same one-day
        /// span.
        /// </summary>
        public async Task<MethodResult<GetDiseasesByEmployee.Result>> GetDiseasesByEmployee(int employeeId, bool refresh) =>
            await _dataService.GetDataAsync<GetDiseasesByEmployee.ClientRequest, MethodResult<GetDiseasesByEmployee.Result>>(
                new GetDiseasesByEmployee.ClientRequest
                {
                    EmployeeId = employeeId,
                },
                TimeSpan.FromDays(1),
                findOffline: false,
                refresh: refresh,
                isInBackground: false
            ).ConfigureAwait(false);
    }
}
