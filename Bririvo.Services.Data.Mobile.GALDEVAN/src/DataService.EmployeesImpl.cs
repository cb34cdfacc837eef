/*
 * Serves the mobile data service's employee queries by building one client request per query and
 * passing it to _dataService.GetDataAsync with its own cache lifetime and the caller's refresh
 * flag. The schedule queries receive a compressed payload and convert it to the full result type
 * before returning it. The employee-list and by-department queries can first look for a cached
 * full employee list and filter it locally. When that list is missing or empty, they fall back to
 * a server request.
 */
using Bririvo.Common;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Bririvo.Services.Data.Mobile.Abstractions;
using GetEmployeeIdsHavingSchedulesClientRequest = Bririvo.Site.Api.Abstractions.Data.Employees.GetEmployeeIdsHavingSchedules.ClientRequest;
using GetEmployeeIdsHavingSchedulesResult = Bririvo.Site.Api.Abstractions.Data.Employees.GetEmployeeIdsHavingSchedules.Result;
using GetEmployeeImageUrlClientRequest = Bririvo.Site.Api.Abstractions.Data.Employees.GetEmployeeImageUrl.ClientRequest;
using GetEmployeeImageUrlResult = Bririvo.Site.Api.Abstractions.Data.Employees.GetEmployeeImageUrl.Result;
using GetEmployeesClientRequest = Bririvo.Site.Api.Abstractions.Data.Employees.GetEmployees.ClientRequest;
using GetEmployeesResult = Bririvo.Site.Api.Abstractions.Data.Employees.GetEmployees.Result;
using GetEmployeesBoundToDepartmentClientRequest = Bririvo.Site.Api.Abstractions.Data.Employees.GetEmployeesBoundToDepartment.ClientRequest;
using GetEmployeesBoundToDepartmentResult = Bririvo.Site.Api.Abstractions.Data.Employees.GetEmployeesBoundToDepartment.Result;
using GetEmployeesByDepartmentClientRequest = Bririvo.Site.Api.Abstractions.Data.Employees.GetEmployeesByDepartment.ClientRequest;
using GetEmployeesByDepartmentResult = Bririvo.Site.Api.Abstractions.Data.Employees.GetEmployeesByDepartment.Result;
using GetEmployeeSchedulesClientRequest = Bririvo.Site.Api.Abstractions.Data.Employees.GetEmployeeSchedules.ClientRequest;
using GetEmployeeSchedulesResult = Bririvo.Site.Api.Abstractions.Data.Employees.GetEmployeeSchedules.Result;
using GetEmployeeSchedulesCompressedResult = Bririvo.Site.Api.Abstractions.Data.Employees.GetEmployeeSchedules.CompressedResult;
using GetEmployeeSchedulesForCheckUpClientRequest = Bririvo.Site.Api.Abstractions.Data.Employees.GetEmployeeSchedulesForCheckUp.ClientRequest;
using GetEmployeeSchedulesForCheckUpResult = Bririvo.Site.Api.Abstractions.Data.Employees.GetEmployeeSchedulesForCheckUp.Result;
using GetEmployeeSchedulesForCheckUpCompressedResult = Bririvo.Site.Api.Abstractions.Data.Employees.GetEmployeeSchedulesForCheckUp.CompressedResult;

namespace Bririvo.Services.Data.Mobile.GALDEVAN;

public partial class DataService
{
    public partial class EmployeesImpl : IEmployees
    {
        /// <summary>
        /// Cached for four hours per availability and tele filter.
        /// </summary>
        public async Task<MethodResult<GetEmployeeIdsHavingSchedulesResult>> GetEmployeeIdsHavingSchedulesAsync(
            bool isAvailable, bool? isTele, bool refresh = false) => await _dataService
            .GetDataAsync<GetEmployeeIdsHavingSchedulesClientRequest, MethodResult<GetEmployeeIdsHavingSchedulesResult>>(
                new GetEmployeeIdsHavingSchedulesClientRequest { IsAvailable = isAvailable, IsTele = isTele },
                TimeSpan.FromHours(4), false, refresh).ConfigureAwait(false);

        /// <summary>
        /// Looks up the image URL by numeric id, setting only EmployeeId on the request. Its result
        /// is cached for five minutes, the same as the Guid overload below.
        /// </summary>
        public async Task<MethodResult<GetEmployeeImageUrlResult>> GetEmployeeImageUrlAsync(int employeeId, bool refresh = false) => await _dataService
            .GetDataAsync<GetEmployeeImageUrlClientRequest, MethodResult<GetEmployeeImageUrlResult>>(
                new GetEmployeeImageUrlClientRequest
                {
                    EmployeeId = employeeId
                },
                TimeSpan.FromMinutes(5), false, refresh).ConfigureAwait(false);

        /// <summary>
        /// Same as the numeric overload, but it sets EmployeeUid, so the two overloads produce
        /// different requests for the same employee.
        /// </summary>
        public async Task<MethodResult<GetEmployeeImageUrlResult>> GetEmployeeImageUrlAsync(Guid employeeId, bool refresh = false) => await _dataService
            .GetDataAsync<GetEmployeeImageUrlClientRequest, MethodResult<GetEmployeeImageUrlResult>>(
                new GetEmployeeImageUrlClientRequest
                {
                    EmployeeUid = employeeId
                },
                TimeSpan.FromMinutes(5), false, refresh).ConfigureAwait(false);

        /// <summary>
        /// The caller gets the expanded schedule result even though the transport type is
        /// GetEmployeeSchedulesCompressedResult.
        /// </summary>
        public async Task<MethodResult<GetEmployeeSchedulesResult>> GetEmployeeSchedulesAsync(int[] employeeIds, bool refresh = false)
        {
            // The compressed form is what is requested and cached for five minutes, so conversion
            // runs again on every call, including cache hits.
            MethodResult<GetEmployeeSchedulesCompressedResult>? result = await _dataService
                .GetDataAsync<GetEmployeeSchedulesClientRequest, MethodResult<GetEmployeeSchedulesCompressedResult>>(new GetEmployeeSchedulesClientRequest
                    {
                        EmployeeIds = employeeIds,
                    },
                    TimeSpan.FromMinutes(5), false, refresh).ConfigureAwait(false);
            // A null outcome is passed through as null. When Data is null, the outcome is still
            // wrapped, but with null data, so ConvertResult is never given null.
            return result is null ? null : MethodResult<GetEmployeeSchedulesResult>.FromMethodResult(result, result.Data is not null ? Site.Api.Abstractions.Data.Employees.GetEmployeeSchedules.ConvertResult(result.Data) : null);
        }

        /// <summary>
        /// Mirrors GetEmployeeSchedulesAsync, but with the check-up request and result types.
        /// </summary>
        public async Task<MethodResult<GetEmployeeSchedulesForCheckUpResult>> GetEmployeeSchedulesForCheckUpAsync(int[] employeeIds, bool refresh = false)
        {
            MethodResult<GetEmployeeSchedulesForCheckUpCompressedResult>? result = await _dataService
                .GetDataAsync<GetEmployeeSchedulesForCheckUpClientRequest, MethodResult<GetEmployeeSchedulesForCheckUpCompressedResult>>(new GetEmployeeSchedulesForCheckUpClientRequest
                    {
                        EmployeeIds = employeeIds,
                    },
                    TimeSpan.FromMinutes(5), false, refresh).ConfigureAwait(false);
            // Uses the same null handling as the plain schedule query: a null outcome returns
            // null, and ConvertResult runs only on non-null Data.
            return result is null ? null : MethodResult<GetEmployeeSchedulesForCheckUpResult>.FromMethodResult(result, result.Data is not null ? Site.Api.Abstractions.Data.Employees.GetEmployeeSchedulesForCheckUp.ConvertResult(result.Data) : null);
        }

        public async Task<MethodResult<GetEmployeesResult>> GetEmployeesAsync(bool refresh = false) => await GetEmployeesAsync((IEnumerable<int>?)null, refresh).ConfigureAwait(false);

        public async Task<MethodResult<GetEmployeesResult>> GetEmployeesAsync(IEnumerable<int>? employeeIds, bool refresh = false, bool allowCachedEmployeeList = false)
        {
            TimeSpan expiration = TimeSpan.FromDays(1);
            // Asks whether the id-less full-list request is cached. The actual ids are ignored
            // here, because the filtering happens locally on the full list.
            if (allowCachedEmployeeList && await _dataService.GetIsDataAvailableInCacheAsync<GetEmployeesClientRequest>(new GetEmployeesClientRequest(), expiration).ConfigureAwait(false))
            {
                // Loads the full list through the parameterless overload and passes refresh
                // through unchanged.
                MethodResult<GetEmployeesResult>? resultFromCache = await GetEmployeesAsync(refresh).ConfigureAwait(false);
                // A null or empty cached list skips local filtering and falls through to the
                // id-specific server request.
                if (resultFromCache?.Data?.Any() == true)
                {
                    GetEmployeesResult data = new();
                    // If employeeIds is null, Any yields null, which is not false, so every
                    // employee is kept. Otherwise only matching ids survive. For example, ids {3,
                    // 5} against a list of 1, 3, 5, 7 keeps 3 and 5, while an empty id set keeps
                    // none. employeeIds is enumerated again for each employee.
                    data.AddRange(resultFromCache.Data.Where(o => employeeIds?.Any(k => k == o.Id) != false));
                    // The filtered list replaces the full list as the data in the returned
                    // outcome.
                    return MethodResult<GetEmployeesResult>.FromMethodResult(resultFromCache, data);
                }
            }

            // Sends the ids as an array, or null when no ids were given, which asks for the whole
            // list.
            return await _dataService.GetDataAsync<GetEmployeesClientRequest, MethodResult<GetEmployeesResult>>(new GetEmployeesClientRequest
            {
                EmployeeIds = employeeIds?.ToArray()
            }, TimeSpan.FromDays(1), false, refresh).ConfigureAwait(false);
        }

        /// <summary>
        /// Unlike GetEmployeesByDepartmentAsync, this always goes through GetDataAsync, with
        /// one-day caching. It never filters the cached employee list.
        /// </summary>
        public async Task<MethodResult<GetEmployeesBoundToDepartmentResult>> GetEmployeesBoundToDepartmentAsync(int departmentId, bool refresh = false) => await _dataService
            .GetDataAsync<GetEmployeesBoundToDepartmentClientRequest, MethodResult<GetEmployeesBoundToDepartmentResult>>(new GetEmployeesBoundToDepartmentClientRequest
            {
                DepartmentId = departmentId
            }, TimeSpan.FromDays(1), false, refresh).ConfigureAwait(false);

        /// <summary>
        /// Note that allowCachedEmployeeList comes before refresh here, which is the reverse of the
        /// GetEmployeesAsync overload.
        /// </summary>
        public async Task<MethodResult<GetEmployeesByDepartmentResult>> GetEmployeesByDepartmentAsync(int departmentId, bool allowCachedEmployeeList = false, bool refresh = false)
        {
            TimeSpan expiration = TimeSpan.FromDays(1);
            // Checks only the full employee list cache, not a department-specific one.
            if (allowCachedEmployeeList && await _dataService.GetIsDataAvailableInCacheAsync<GetEmployeesClientRequest>(new GetEmployeesClientRequest(), expiration).ConfigureAwait(false))
            {
                // The full list comes from the parameterless overload, so this call cannot loop
                // back into this cache branch.
                MethodResult<GetEmployeesResult>? resultFromCache = await GetEmployeesAsync(refresh).ConfigureAwait(false);
                if (resultFromCache?.Data?.Any() == true)
                {
                    GetEmployeesByDepartmentResult data = new();
                    // Keeps employees whose DepartmentId equals the requested one. For example,
                    // department 4 picks out exactly the employees with DepartmentId 4, and an
                    // unknown department gives an empty list rather than a server call.
                    data.AddRange(resultFromCache.Data.Where(o => o.DepartmentId == departmentId));
                    return MethodResult<GetEmployeesByDepartmentResult>.FromMethodResult(resultFromCache, data);
                }
            }

            // The server fallback is cached under the department request with the same one-day
            // expiration that was used for the cache check.
            return await _dataService.GetDataAsync<GetEmployeesByDepartmentClientRequest, MethodResult<GetEmployeesByDepartmentResult>>(new GetEmployeesByDepartmentClientRequest
            {
                DepartmentId = departmentId
            }, expiration, false, refresh).ConfigureAwait(false);
        }
    }
}
