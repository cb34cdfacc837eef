/*
 * Serves the employee queries of the mobile client as a class nested in DataService, handing each
 * request to the shared DataService.GetDataAsync with its own cache lifetime, a false flag and the
 * caller's refresh flag. Most methods build one request object and return the awaited result
 * unchanged. The id-list and department lookups instead fetch the whole employee list once and
 * filter it locally, wrapping the kept entries with FromMethodResult around the fetched result.
 * The two schedule methods fetch a compressed result and expand it with ConvertResult before
 * returning. The only state is the DataService reference given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bririvo.Common;
using Bririvo.Common.Services;
using Bririvo.Services.Data.Mobile.Abstractions;
using Bririvo.Services.Net.Mobile.Abstractions;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Bririvo.Site.Api.Abstractions.Data;
using static Bririvo.Site.Api.Abstractions.Data.Diseases;
using static Bririvo.Site.Api.Abstractions.Data.Employees;
using IDataService = Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions.IDataService;

namespace Bririvo.Services.Data.Mobile.GALDEVAN
{
    public partial class DataService : IDataService
    {
        public partial class EmployeesImpl : IEmployees
        {
            /// <summary>
            /// Owning DataService whose GetDataAsync serves every request in this class; it is
            /// assigned once and never replaced.
            /// </summary>
            private DataService _dataService;

            /// <summary>
            /// Every method dereferences the stored service, so the instance is usable only when a
            /// non-null DataService is passed here.
            /// </summary>
            public EmployeesImpl(DataService dataService)
            {
                _dataService = dataService;
            }

            /// <summary>
            /// Fetches the whole employee list with an empty request; the two filtering methods
            /// below call this, so its one-millisecond lifetime and the refresh flag govern them as
            /// well.
            /// </summary>
            public async Task<MethodResult<GetEmployees.Result>> GetEmployees(bool refresh)
            {
                return await _dataService.GetDataAsync<GetEmployees.ClientRequest, MethodResult<GetEmployees.Result>>(
                    new GetEmployees.ClientRequest(),
                    TimeSpan.FromMilliseconds(1),
                    false, refresh).ConfigureAwait(false);
            }

            /// <summary>
            /// When allowCachedEmployeeList is true and the list is not empty, the full unfiltered
            /// list is returned and employeeIds is ignored. A failed fetch is also returned as is,
            /// so callers must check Data before reading it.
            /// </summary>
            public async Task<MethodResult<GetEmployees.Result>> GetEmployees(IEnumerable<int> employeeIds, bool refresh, bool allowCachedEmployeeList = false)
            {
                var result = await GetEmployees(refresh);
                // A null wrapper makes result?.Data null, so null is returned. Example: ids {3, 7}
                // over employees 1 to 10 with allowCachedEmployeeList false passes this check and
                // yields employees 3 and 7. With the flag true, all ten come back. An empty list
                // with the flag true still falls through and yields an empty filtered result.
                if (result?.Data == null ||
                    (result.Data.Any() && allowCachedEmployeeList))
                {
                    return result;
                }

                var webResult = new GetEmployees.Result();
                var entries = new List<EmployeeItem>();
                // Iterates the fetched list, so output order follows that list and an id repeated
                // in employeeIds does not repeat an employee; ids with no match are dropped
                // silently.
                foreach (var item in result.Data)
                {
                    // A null employeeIds keeps every employee. Contains scans the sequence once
                    // per employee, so a lazy enumerable passed in is enumerated again for each
                    // item.
                    if (employeeIds == null || employeeIds.Contains(item.Id))
                    {
                        entries.Add(item);
                    }
                }

                // The result is a new list built from the filtered list, so changing it does not
                // touch the cached employee list.
                webResult.AddRange(entries);
                // Builds the returned wrapper from the fetched result, with the filtered list as
                // its data.
                return MethodResult<GetEmployees.Result>.FromMethodResult(result, webResult);
            }

            /// <summary>
            /// Filters the same full list that GetEmployees(refresh) returns, matching on
            /// DepartmentId in memory instead of sending a department request.
            /// </summary>
            public async Task<MethodResult<GetEmployeesByDepartment.Result>> GetEmployeesByDepartment(int departmentId, bool refresh, bool allowCachedEmployeeList = false)
            {
                var result = await GetEmployees(refresh);
                // The fetched wrapper has a different result type, so it cannot be returned as is
                // the way the id-list overload does.
                if (result?.Data == null)
                {
                    // A null wrapper stays null. A wrapper without data is rebuilt under the
                    // department result type with null data, so a failed fetch passes through with
                    // that failure kept.
                    return result is null ? null : MethodResult<GetEmployeesByDepartment.Result>.FromMethodResult(result, null);
                }

                var webResult = new GetEmployeesByDepartment.Result();
                var entries = new List<EmployeeItem>();
                foreach (var item in result.Data)
                {
                    // An unknown departmentId gives a successful result with an empty list, not
                    // a failure.
                    if (item.DepartmentId == departmentId)
                    {
                        entries.Add(item);
                    }
                }

                webResult.AddRange(entries);
                // The filtered list becomes the data of a wrapper built from the fetched result,
                // so an unfiltered fetch result is never handed out from here.
                return MethodResult<GetEmployeesByDepartment.Result>.FromMethodResult(result, webResult);
            }

            /// <summary>
            /// Unlike GetEmployeesByDepartment, this sends the department id to the service rather
            /// than filtering the cached full list.
            /// </summary>
            public async Task<MethodResult<GetEmployeesBoundToDepartment.Result>> GetEmployeesBoundToDepartment(int departmentId, bool refresh)
            {
                return await _dataService.GetDataAsync<GetEmployeesBoundToDepartment.ClientRequest, MethodResult<GetEmployeesBoundToDepartment.Result>>(
                    new GetEmployeesBoundToDepartment.ClientRequest()
                    {
                        DepartmentId = departmentId
                    },
                    TimeSpan.FromMilliseconds(1),
                    false, refresh).ConfigureAwait(false);
            }

            /// <summary>
            /// The section id is sent in the request. Like the other one-millisecond queries, the
            /// result is asked of GetDataAsync on each call.
            /// </summary>
            public async Task<MethodResult<GetEmployeesByDepartmentSection.Result>> GetEmployeesByDepartmentSection(int sectionId, bool refresh)
            {
                return await _dataService.GetDataAsync<GetEmployeesByDepartmentSection.ClientRequest, MethodResult<GetEmployeesByDepartmentSection.Result>>(
                    new GetEmployeesByDepartmentSection.ClientRequest()
                    {
                        SectionId = sectionId
                    },
                    TimeSpan.FromMilliseconds(1),
                    false, refresh).ConfigureAwait(false);
            }

            /// <summary>
            /// Passes the operation id through; the awaited result is returned without any local
            /// filtering.
            /// </summary>
            public async Task<MethodResult<GetEmployeesByOperation.Result>> GetEmployeesByOperation(int operationId, bool refresh)
            {
                return await _dataService.GetDataAsync<GetEmployeesByOperation.ClientRequest, MethodResult<GetEmployeesByOperation.Result>>(
                    new GetEmployeesByOperation.ClientRequest()
                    {
                        OperationId = operationId
                    },
                    TimeSpan.FromMilliseconds(1),
                    false, refresh).ConfigureAwait(false);
            }

            /// <summary>
            /// Same shape as the queries above, keyed by opinion id.
            /// </summary>
            public async Task<MethodResult<GetEmployeesByOpinion.Result>> GetEmployeesByOpinion(int opinionId, bool refresh)
            {
                return await _dataService.GetDataAsync<GetEmployeesByOpinion.ClientRequest, MethodResult<GetEmployeesByOpinion.Result>>(
                    new GetEmployeesByOpinion.ClientRequest()
                    {
                        OpinionId = opinionId
                    },
                    TimeSpan.FromMilliseconds(1),
                    false, refresh).ConfigureAwait(false);
            }

            /// <summary>
            /// Same shape, keyed by specialization id.
            /// </summary>
            public async Task<MethodResult<GetEmployeesBySpecializationForCheckUp.Result>> GetEmployeesBySpecializationForCheckUp(int specializationId, bool refresh)
            {
                return await _dataService.GetDataAsync<GetEmployeesBySpecializationForCheckUp.ClientRequest, MethodResult<GetEmployeesBySpecializationForCheckUp.Result>>(
                    new GetEmployeesBySpecializationForCheckUp.ClientRequest()
                    {
                        SpecializationId = specializationId,
                    },
                    TimeSpan.FromMilliseconds(1),
                    false, refresh).ConfigureAwait(false);
            }

            /// <summary>
            /// Same shape, keyed by video id.
            /// </summary>
            public async Task<MethodResult<GetEmployeesByVideo.Result>> GetEmployeesByVideo(int videoId, bool refresh)
            {
                return await _dataService.GetDataAsync<GetEmployeesByVideo.ClientRequest, MethodResult<GetEmployeesByVideo.Result>>(
                    new GetEmployeesByVideo.ClientRequest()
                    {
                        VideoId = videoId
                    },
                    TimeSpan.FromMilliseconds(1),
                    false, refresh).ConfigureAwait(false);
            }

            /// <summary>
            /// Article authors use a one-day lifetime, the longest of any request in this class.
            /// </summary>
            public async Task<MethodResult<GetEmployeeAuthorsByArticle.Result>> GetEmployeeAuthorsByArticle(int articleId, bool refresh)
            {
                return await _dataService.GetDataAsync<GetEmployeeAuthorsByArticle.ClientRequest, MethodResult<GetEmployeeAuthorsByArticle.Result>>(
                    new GetEmployeeAuthorsByArticle.ClientRequest()
                    {
                        ArticleId = articleId
                    },
                    TimeSpan.FromDays(1),
                    false, refresh).ConfigureAwait(false);
            }

            /// <summary>
            /// isTele is nullable and is passed through as is, null included. These ids use a
            /// five-minute lifetime.
            /// </summary>
            public async Task<MethodResult<GetEmployeeIdsHavingSchedules.Result>> GetEmployeeIdsHavingSchedules(bool isAvailable, bool? isTele, bool refresh)
            {
                return await _dataService.GetDataAsync<GetEmployeeIdsHavingSchedules.ClientRequest, MethodResult<GetEmployeeIdsHavingSchedules.Result>>(
                    new GetEmployeeIdsHavingSchedules.ClientRequest()
                    {
                        IsAvailable = isAvailable,
                        IsTele = isTele
                    },
                    TimeSpan.FromMinutes(5),
                    false, refresh).ConfigureAwait(false);
            }

            /// <summary>
            /// Details of one employee use a one-hour lifetime.
            /// </summary>
            public async Task<MethodResult<GetEmployeeDetails.Result>> GetEmployeeDetails(int employeeId, bool refresh)
            {
                return await _dataService.GetDataAsync<GetEmployeeDetails.ClientRequest, MethodResult<GetEmployeeDetails.Result>>(
                    new GetEmployeeDetails.ClientRequest()
                    {
                        EmployeeId = employeeId
                    },
                    TimeSpan.FromHours(1),
                    false, refresh).ConfigureAwait(false);
            }

            /// <summary>
            /// Image links are cached for one minute. The int and Guid overloads below build the
            /// same request type, setting EmployeeId or EmployeeUid by id kind.
            /// </summary>
            public async Task<MethodResult<GetEmployeeImageUrl.Result>> GetEmployeeImageUrl(int employeeId, bool refresh)
            {
                return await _dataService.GetDataAsync<GetEmployeeImageUrl.ClientRequest, MethodResult<GetEmployeeImageUrl.Result>>(
                        new GetEmployeeImageUrl.ClientRequest()
                        {
                            EmployeeId = employeeId,
                        },
                        TimeSpan.FromMinutes(1),
                        false, refresh)
                    .ConfigureAwait(false);
            }

            /// <summary>
            /// Only EmployeeUid is set here, so EmployeeId keeps its default value in the request.
            /// </summary>
            public async Task<MethodResult<GetEmployeeImageUrl.Result>> GetEmployeeImageUrl(Guid employeeId, bool refresh)
            {
                return await _dataService.GetDataAsync<GetEmployeeImageUrl.ClientRequest, MethodResult<GetEmployeeImageUrl.Result>>(
                        new GetEmployeeImageUrl.ClientRequest()
                        {
                            EmployeeUid = employeeId,
                        },
                        TimeSpan.FromMinutes(1),
                        false, refresh)
                    .ConfigureAwait(false);
            }

            /// <summary>
            /// The ids array is handed to the request as is. With a one-millisecond lifetime,
            /// schedules are in practice fetched fresh on each call. They arrive in the compressed
            /// form and are expanded here.
            /// </summary>
            public async Task<MethodResult<GetEmployeeSchedules.Result>> GetEmployeeSchedules(int[] employeeIds, bool refresh)
            {
                // The type argument asks GetDataAsync for the compressed result type, which is
                // then expanded before it is returned.
                var result = await _dataService.GetDataAsync<GetEmployeeSchedules.ClientRequest, MethodResult<GetEmployeeSchedules.CompressedResult>>(
                    new GetEmployeeSchedules.ClientRequest()
                    {
                        EmployeeIds = employeeIds
                    },
                    TimeSpan.FromMilliseconds(1),
                    false, refresh).ConfigureAwait(false);
                // A null wrapper gives null, and null data stays null, so ConvertResult runs only
                // on data that is present. The type is fully qualified because, in an expression,
                // the bare name would bind to this method rather than the nested type.
                return result is null ? null : MethodResult<GetEmployeeSchedules.Result>.FromMethodResult(result, result.Data is not null ? Site.Api.Abstractions.Data.Employees.GetEmployeeSchedules.ConvertResult(result.Data) : null);
            }

            public async Task<MethodResult<GetEmployeeSchedulesForCheckUp.Result>> GetEmployeeSchedulesForCheckUp(int[] employeeIds, bool refresh)
            {
                // Same compressed flow as GetEmployeeSchedules, using the check-up request and
                // result types.
                var result = await _dataService.GetDataAsync<GetEmployeeSchedulesForCheckUp.ClientRequest, MethodResult<GetEmployeeSchedulesForCheckUp.CompressedResult>>(
                    new GetEmployeeSchedulesForCheckUp.ClientRequest()
                    {
                        EmployeeIds = employeeIds,
                    },
                    TimeSpan.FromMilliseconds(1),
                    false, refresh).ConfigureAwait(false);
                // The null checks and the full qualification work the same way as in
                // GetEmployeeSchedules, with the check-up ConvertResult.
                return result is null ? null : MethodResult<GetEmployeeSchedulesForCheckUp.Result>.FromMethodResult(result, result.Data is not null ? Site.Api.Abstractions.Data.Employees.GetEmployeeSchedulesForCheckUp.ConvertResult(result.Data) : null);
            }

            /// <summary>
            /// The section id is sent in the request. The one-millisecond lifetime matches the
            /// plain by-section query.
            /// </summary>
            public async Task<MethodResult<GetEmployeesWithAppointmentByDepartmentSection.Result>> GetEmployeesWithAppointmentByDepartmentSection(int sectionId, bool refresh)
            {
                return await _dataService.GetDataAsync<GetEmployeesWithAppointmentByDepartmentSection.ClientRequest, MethodResult<GetEmployeesWithAppointmentByDepartmentSection.Result>>(
                    new GetEmployeesWithAppointmentByDepartmentSection.ClientRequest
                    {
                        SectionId = sectionId,
                    },
                    TimeSpan.FromMilliseconds(1),
                    false, refresh).ConfigureAwait(false);
            }
        }
    }
}
