/*
 * Fetches diagnostic data, plus two department lookups, through the owning DataService's
 * GetDataAsync. Each method fills one request field, picks a cache lifetime, and passes false and
 * the caller's refresh flag: one hour for single details and department lookups, one day for
 * diagnostic lists, and five minutes for schedules and the appointment list.
 * GetDiagnosticsByDepartment first awaits GetDiagnostics and stops early if that yields no data.
 * GetDiagnosticSchedules receives a compressed wire form and converts it before returning. The
 * DataService reference is set once by the DiagnosticsImpl constructor and used by every call.
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Messaging;
using Bririvo.Common;
using Bririvo.Services.Data.Mobile.Abstractions;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Bririvo.Services.Net.Mobile.Abstractions;
using Bririvo.Services.Passes.Abstractions;
using Bririvo.Services.Patients.Abstractions;
using Bririvo.Services.Visitors.Abstractions;
using static Bririvo.Site.Api.Abstractions.Data.Diagnostics;

namespace Bririvo.Services.Data.Mobile.GALDEVAN;

public partial class DataService : IDataService
{
    #region Public Classes

    #region DepartmentsImpl

    public partial class DepartmentsImpl : IDepartments
    {
        /// <summary>
        /// Departments by opinion are kept for one hour. With refresh set, the server is asked even
        /// when a cached answer exists.
        /// </summary>
        public async Task<MethodResult<Site.Api.Abstractions.Data.Departments.GetDepartmentsByOpinion.Result>> GetDepartmentsByOpinionAsync(int opinionId, bool refresh)
        {
            // Only OpinionId is set. The lifetime, the false flag and refresh match
            // GetDepartmentsByOpinion in the other DepartmentsImpl part, so both methods hand
            // GetDataAsync identical arguments.
            MethodResult<Site.Api.Abstractions.Data.Departments.GetDepartmentsByOpinion.Result> result = await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Departments.GetDepartmentsByOpinion.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Departments.GetDepartmentsByOpinion.Result>>(
                new Site.Api.Abstractions.Data.Departments.GetDepartmentsByOpinion.ClientRequest
                {
                    OpinionId = opinionId
                },
                TimeSpan.FromHours(1),
                false, refresh).ConfigureAwait(continueOnCapturedContext: false);

            // The MethodResult is returned as GetDataAsync produced it, with no status rewrapping,
            // so a null comes back as null.
            return result;
        }

        /// <summary>
        /// Same one-hour lifetime as the opinion lookup, keyed by the video id.
        /// </summary>
        public async Task<MethodResult<Site.Api.Abstractions.Data.Departments.GetDepartmentsByVideo.Result>> GetDepartmentsByVideoAsync(int videoId, bool refresh)
        {
            // Same shape as the opinion lookup above, with VideoId as the only field, matching
            // GetDepartmentsByVideo argument for argument.
            MethodResult<Site.Api.Abstractions.Data.Departments.GetDepartmentsByVideo.Result> result = await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Departments.GetDepartmentsByVideo.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Departments.GetDepartmentsByVideo.Result>>(
                new Site.Api.Abstractions.Data.Departments.GetDepartmentsByVideo.ClientRequest
                {
                    VideoId = videoId
                },
                TimeSpan.FromHours(1),
                false, refresh).ConfigureAwait(continueOnCapturedContext: false);

            return result;
        }
    }

    #endregion

    #region DiagnosticsImpl

    public partial class DiagnosticsImpl : IDiagnostics
    {
        /// <summary>
        /// Holds the owning DataService, through which all requests and caching go.
        /// </summary>
        public DiagnosticsImpl(DataService dataService)
        {
            // The reference is stored without a null check, so a null DataService shows up only
            // when a method first reaches GetDataAsync.
            _dataService = dataService;
        }

        /// <summary>
        /// One hour of caching for a single diagnostic's details, against one day for the lists
        /// below.
        /// </summary>
        public async Task<MethodResult<Site.Api.Abstractions.Data.Diagnostics.GetDiagnosticDetails.Result>> GetDiagnosticDetails(int diagnosticId, bool refresh)
        {
            // DiagnosticId is the only field set, and it is sent unchecked, so zero or negative
            // ids go to the server as they are.
            var result = await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Diagnostics.GetDiagnosticDetails.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Diagnostics.GetDiagnosticDetails.Result>>(
                new Site.Api.Abstractions.Data.Diagnostics.GetDiagnosticDetails.ClientRequest
                {
                    DiagnosticId = diagnosticId
                },
                TimeSpan.FromHours(1),
                false, refresh).ConfigureAwait(continueOnCapturedContext: false);

            return result;
        }

        /// <summary>
        /// Full diagnostic list, kept for one day. GetDiagnosticsByDepartment also uses it as a
        /// precondition check.
        /// </summary>
        public async Task<MethodResult<Site.Api.Abstractions.Data.Diagnostics.GetDiagnostics.Result>> GetDiagnostics(bool refresh)
        {
            // The request has no fields, so refresh is the only thing a caller can vary here.
            var result = await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Diagnostics.GetDiagnostics.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Diagnostics.GetDiagnostics.Result>>(
                new Site.Api.Abstractions.Data.Diagnostics.GetDiagnostics.ClientRequest(),
                TimeSpan.FromDays(1),
                false, refresh).ConfigureAwait(continueOnCapturedContext: false);

            return result;
        }

        /// <summary>
        /// Like every "By" lookup in this class, this uses the one-day lifetime, with ArticleId as
        /// the sole request field.
        /// </summary>
        public async Task<MethodResult<Site.Api.Abstractions.Data.Diagnostics.GetDiagnosticsByArticle.Result>> GetDiagnosticsByArticle(int articleId, bool refresh)
        {
            var result = await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Diagnostics.GetDiagnosticsByArticle.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Diagnostics.GetDiagnosticsByArticle.Result>>(
                new Site.Api.Abstractions.Data.Diagnostics.GetDiagnosticsByArticle.ClientRequest
                {
                    ArticleId = articleId
                },
                TimeSpan.FromDays(1),
                false, refresh).ConfigureAwait(continueOnCapturedContext: false);

            return result;
        }

        /// <summary>
        /// Before the per-department request, the full diagnostic list is loaded, and the call
        /// stops there if that load failed or came back with no Diagnostics. So a department lookup
        /// never reaches the server while the full list is unavailable. The failure status is
        /// passed on through FromMethodResult, with no data.
        /// </summary>
        public async Task<MethodResult<Site.Api.Abstractions.Data.Diagnostics.GetDiagnosticsByDepartment.Result>> GetDiagnosticsByDepartment(int departmentId, bool refresh, bool allowCachedDiagnosticList = false)
        {
            // GetDiagnostics gets the caller's refresh unchanged, so allowCachedDiagnosticList
            // does not affect this first request. With refresh true, the full list is re-requested
            // even when allowCachedDiagnosticList is true.
            MethodResult<Site.Api.Abstractions.Data.Diagnostics.GetDiagnostics.Result> allDiagnosticsResult = await GetDiagnostics(refresh);
            // A null result and a result with null Data both stop here. A non-null but empty list
            // passes, and the department request still goes out.
            if (allDiagnosticsResult?.Data is null)
            {
                // The full-list status is carried over into the department result type, because
                // the two MethodResult types differ and the object cannot be returned as it is.
                return MethodResult<Site.Api.Abstractions.Data.Diagnostics.GetDiagnosticsByDepartment.Result>.FromMethodResult(allDiagnosticsResult, data: null);
            }

            // Only this request sees allowCachedDiagnosticList. Its refresh is true only when
            // refresh is true and allowCachedDiagnosticList is false; with both true it is false,
            // and with refresh false it stays false. The result is returned directly, with no
            // conversion.
            return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Diagnostics.GetDiagnosticsByDepartment.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Diagnostics.GetDiagnosticsByDepartment.Result>>(
                new Site.Api.Abstractions.Data.Diagnostics.GetDiagnosticsByDepartment.ClientRequest
                {
                    DepartmentId = departmentId
                },
                TimeSpan.FromDays(1),
                false, refresh && !allowCachedDiagnosticList).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task<MethodResult<Site.Api.Abstractions.Data.Diagnostics.GetDiagnosticsByDepartmentSection.Result>> GetDiagnosticsByDepartmentSection(int sectionId, bool refresh)
        {
            // SectionId is set, not DepartmentId, so a department id passed here is read as a
            // section id.
            var result = await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Diagnostics.GetDiagnosticsByDepartmentSection.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Diagnostics.GetDiagnosticsByDepartmentSection.Result>>(
                new Site.Api.Abstractions.Data.Diagnostics.GetDiagnosticsByDepartmentSection.ClientRequest
                {
                    SectionId = sectionId
                },
                TimeSpan.FromDays(1),
                false, refresh).ConfigureAwait(continueOnCapturedContext: false);

            return result;
        }

        public async Task<MethodResult<Site.Api.Abstractions.Data.Diagnostics.GetDiagnosticsByDisease.Result>> GetDiagnosticsByDisease(int diseaseId, bool refresh)
        {
            // Same one-day shape as the article lookup, keyed by DiseaseId.
            var result = await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Diagnostics.GetDiagnosticsByDisease.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Diagnostics.GetDiagnosticsByDisease.Result>>(
                new Site.Api.Abstractions.Data.Diagnostics.GetDiagnosticsByDisease.ClientRequest
                {
                    DiseaseId = diseaseId
                },
                TimeSpan.FromDays(1),
                false, refresh).ConfigureAwait(continueOnCapturedContext: false);

            return result;
        }

        public async Task<MethodResult<Site.Api.Abstractions.Data.Diagnostics.GetDiagnosticsByEquipment.Result>> GetDiagnosticsByEquipment(int equipmentId, bool refresh)
        {
            // Same shape again, keyed by EquipmentId, and the id is not validated before sending.
            var result = await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Diagnostics.GetDiagnosticsByEquipment.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Diagnostics.GetDiagnosticsByEquipment.Result>>(
                new Site.Api.Abstractions.Data.Diagnostics.GetDiagnosticsByEquipment.ClientRequest
                {
                    EquipmentId = equipmentId
                },
                TimeSpan.FromDays(1),
                false, refresh).ConfigureAwait(continueOnCapturedContext: false);

            return result;
        }

        public async Task<MethodResult<Site.Api.Abstractions.Data.Diagnostics.GetDiagnosticsByVideo.Result>> GetDiagnosticsByVideo(int videoId, bool refresh)
        {
            // The diagnostics-by-video list is kept for a day, while GetDepartmentsByVideoAsync
            // above uses an hour.
            var result = await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Diagnostics.GetDiagnosticsByVideo.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Diagnostics.GetDiagnosticsByVideo.Result>>(
                new Site.Api.Abstractions.Data.Diagnostics.GetDiagnosticsByVideo.ClientRequest
                {
                    VideoId = videoId
                },
                TimeSpan.FromDays(1),
                false, refresh).ConfigureAwait(continueOnCapturedContext: false);

            return result;
        }

        /// <summary>
        /// The wire type here is CompressedResult, not Result. The cached entry therefore holds the
        /// compressed form, and ConvertResult runs again on every call, cache hit or not.
        /// </summary>
        public async Task<MethodResult<Site.Api.Abstractions.Data.Diagnostics.GetDiagnosticSchedules.Result>> GetDiagnosticSchedules(int[] diagnosticIds, bool refresh)
        {
            // The ids array is assigned by reference, with no copying, sorting or duplicate
            // removal, and a null array is passed along unchanged.
            var result = await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Diagnostics.GetDiagnosticSchedules.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Diagnostics.GetDiagnosticSchedules.CompressedResult>>(
                new Site.Api.Abstractions.Data.Diagnostics.GetDiagnosticSchedules.ClientRequest
                {
                    DiagnosticIds = diagnosticIds
                },
                TimeSpan.FromMinutes(5),
                false, refresh).ConfigureAwait(continueOnCapturedContext: false);

            // A null from GetDataAsync gives a null here too, not a failed MethodResult, so
            // callers must check for null. When the call succeeded but Data is null, the status is
            // kept and ConvertResult is skipped.
            return result == null ? null : MethodResult<Site.Api.Abstractions.Data.Diagnostics.GetDiagnosticSchedules.Result>.FromMethodResult(result, result.Data == null ? null : Site.Api.Abstractions.Data.Diagnostics.GetDiagnosticSchedules.ConvertResult(result.Data));
        }

        /// <summary>
        /// Diagnostics open for appointment are cached five minutes, since the set open for
        /// booking changes, unless refresh is requested.
        /// </summary>
        public async Task<MethodResult<Site.Api.Abstractions.Data.Diagnostics.GetDiagnosticsWithAppointment.Result>> GetDiagnosticsWithAppointment(bool refresh)
        {
            // No fields are set on the request, so only refresh varies between calls.
            var result = await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Diagnostics.GetDiagnosticsWithAppointment.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Diagnostics.GetDiagnosticsWithAppointment.Result>>(
                new Site.Api.Abstractions.Data.Diagnostics.GetDiagnosticsWithAppointment.ClientRequest(),
                TimeSpan.FromMinutes(5),
                false, refresh).ConfigureAwait(continueOnCapturedContext: false);

            return result;
        }

        /// <summary>
        /// Assigned once in the constructor and read by every method, and nothing in this class
        /// reassigns it.
        /// </summary>
        private DataService _dataService;
    }

    #endregion

    #endregion
}
