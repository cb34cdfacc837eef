/*
 * Diagnostics lookups: each method builds a client request for one filter (department, section,
 * disease, equipment, video, or none) and passes it to the owning DataService's GetDataAsync with
 * a cache span and the caller's refresh flag. Every GetDataAsync call here passes findOffline:
 * false and isInBackground: false, so only the request type, its id and the cache span differ. The
 * department lookup is the one method with its own logic. When allowed and when the unfiltered
 * diagnostics list is already cached, it filters that list locally instead of sending a department
 * request.
 */
using Bririvo.Common;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Bririvo.Site.Api.Abstractions.Data.Diagnostics;

namespace Bririvo.Services.Data.Mobile.GALDEVAN;

public partial class DataService
{
    public partial class DiagnosticsImpl : IDiagnostics
    {
        /// <summary>
        /// With allowCachedDiagnosticList false, or when the full list is not cached within the
        /// span, this goes straight to the per-department request. refresh is forwarded on both
        /// paths.
        /// </summary>
        public async Task<MethodResult<GetDiagnosticsByDepartment.Result>> GetDiagnostics(int departmentId,
            bool allowCachedDiagnosticList, bool refresh)
        {
            // One span serves both the cache-availability check and the fallback request. It
            // equals the one-day span GetDiagnostics(bool) passes, so the check and the later
            // full-list call agree on what counts as cached.
            var timeToCacheSpan = TimeSpan.FromDays(1);

            // Для экономии трафика и батареи сначала пробуем найти интересующие данные
            // в кэшированном полном списке диагностик.
            if (allowCachedDiagnosticList &&
                await _dataService.GetIsDataAvailableInCacheAsync(new GetDiagnostics.ClientRequest(), timeToCacheSpan).ConfigureAwait(false))
            {
                // This goes through the same GetDataAsync path as any other caller of the full
                // list, so with refresh true the full-list call also receives refresh.
                var diagnosticList = await GetDiagnostics(refresh);
                // A null result, null Data or an empty list falls through to the department
                // request. A non-empty list whose items all belong to other departments does not
                // fall through: it yields an empty filtered result.
                if (diagnosticList?.Data?.Any() == true)
                {
                    GetDiagnosticsByDepartment.Result result = new();
                    // Example: if the list holds DepartmentId values 3, 5 and 3 and departmentId
                    // is 3, the result gets the two matching items in their original order.
                    result.AddRange(diagnosticList.Data.Where(x => x.DepartmentId == departmentId));

                    // The filtered items are returned together with the full-list MethodResult, so
                    // the caller gets department data in the same wrapper type the department
                    // request would produce.
                    return MethodResult<GetDiagnosticsByDepartment.Result>.FromMethodResult(diagnosticList, result);
                }
            }

            return await _dataService.GetDataAsync<GetDiagnosticsByDepartment.ClientRequest, MethodResult<GetDiagnosticsByDepartment.Result>>(
                new GetDiagnosticsByDepartment.ClientRequest
                {
                    DepartmentId = departmentId
                },
                timeToCacheSpan, findOffline: false, refresh: refresh, isInBackground: false
            ).ConfigureAwait(false);
        }

        /// <summary>
        /// This unfiltered list is also the source that the department lookup filters when it is
        /// cached.
        /// </summary>
        public async Task<MethodResult<GetDiagnostics.Result>> GetDiagnostics(bool refresh) =>
            await _dataService.GetDataAsync<GetDiagnostics.ClientRequest, MethodResult<GetDiagnostics.Result>>(
                new GetDiagnostics.ClientRequest(),
                TimeSpan.FromDays(1),
                findOffline: false,
                refresh: refresh,
                isInBackground: false
            ).ConfigureAwait(false);

        public async Task<MethodResult<GetDiagnosticsByDepartmentSection.Result>> GetDiagnosticsByDepartmentSection(
            int sectionId, bool refresh) =>
            await _dataService.GetDataAsync<GetDiagnosticsByDepartmentSection.ClientRequest, MethodResult<GetDiagnosticsByDepartmentSection.Result>>(
                new GetDiagnosticsByDepartmentSection.ClientRequest
                {
                    SectionId = sectionId
                },
                TimeSpan.FromDays(1),
                findOffline: false,
                refresh: refresh,
                isInBackground: false
            ).ConfigureAwait(false);

        public async Task<MethodResult<GetDiagnosticsByDisease.Result>> GetDiagnosticsByDisease(int diseaseId, bool refresh) =>
            await _dataService.GetDataAsync<GetDiagnosticsByDisease.ClientRequest, MethodResult<GetDiagnosticsByDisease.Result>>(
                new GetDiagnosticsByDisease.ClientRequest
                {
                    DiseaseId = diseaseId
                },
                TimeSpan.FromDays(1),
                findOffline: false,
                refresh: refresh,
                isInBackground: false
            ).ConfigureAwait(false);

        public async Task<MethodResult<GetDiagnosticsByEquipment.Result>> GetDiagnosticsByEquipment(
            int equipmentId, bool refresh) =>
            await _dataService.GetDataAsync<GetDiagnosticsByEquipment.ClientRequest, MethodResult<GetDiagnosticsByEquipment.Result>>(
                new GetDiagnosticsByEquipment.ClientRequest
                {
                    EquipmentId = equipmentId
                },
                TimeSpan.FromDays(1),
                findOffline: false,
                refresh: refresh,
                isInBackground: false
            ).ConfigureAwait(false);

        public async Task<MethodResult<GetDiagnosticsByVideo.Result>> GetDiagnosticsByVideo(int videoId, bool refresh) =>
            await _dataService.GetDataAsync<GetDiagnosticsByVideo.ClientRequest, MethodResult<GetDiagnosticsByVideo.Result>>(
                new GetDiagnosticsByVideo.ClientRequest
                {
                    VideoId = videoId
                },
                TimeSpan.FromDays(1),
                findOffline: false,
                refresh: refresh,
                isInBackground: false
            ).ConfigureAwait(false);

        /// <summary>
        /// This has a five-minute cache span, against one day for every other request in this
        /// class, so appointment data expires far sooner than the other diagnostics lists.
        /// </summary>
        public async Task<MethodResult<GetDiagnosticsWithAppointment.Result>> GetDiagnosticsWithAppointment(bool refresh) =>
            await _dataService.GetDataAsync<GetDiagnosticsWithAppointment.ClientRequest, MethodResult<GetDiagnosticsWithAppointment.Result>>(
                new GetDiagnosticsWithAppointment.ClientRequest(),
                TimeSpan.FromMinutes(5),
                findOffline: false,
                refresh: refresh,
                isInBackground: false
            ).ConfigureAwait(false);
    }
}
