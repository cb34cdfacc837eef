/*
 * Serves price queries by building a request object for each query and handing it to the shared
 * _dataService.GetDataAsync helper, which returns a MethodResult wrapping the matching result
 * type. Every method passes the same fixed arguments: a one-day TimeSpan and false in the third
 * and fifth positions. Only the caller's refresh flag varies, and it is passed through in the
 * fourth position. The methods hold no state of their own, so they can be called in any order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Bririvo.Common;
using Bririvo.Common.Services;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Bririvo.Services.Net.Mobile.Abstractions;
using Bririvo.Services.Patients.Abstractions;
using Bririvo.Services.Passes.Abstractions;
using Bririvo.Services.Visitors.Abstractions;
using Bririvo.Site.Api.Abstractions;
using static Bririvo.Site.Api.Abstractions.Data.Prices;

namespace Bririvo.Services.Data.Mobile.GALDEVAN
{
    public partial class DataService
    {
        public partial class PricesImpl : IPrices
        {
            /// <summary>
            /// Builds an empty GetAllPrices request because this query takes no filter, and returns
            /// whatever MethodResult the helper produces without inspecting or changing it.
            /// </summary>
            public async Task<MethodResult<GetAllPrices.Result>> GetAllPrices(bool refresh)
            {
                // ConfigureAwait(false) lets the continuation run without returning to the
                // caller's synchronization context. The result is awaited only to pass it straight
                // back to the caller.
                return await _dataService.GetDataAsync<GetAllPrices.ClientRequest, MethodResult<GetAllPrices.Result>>
                    (
                        new GetAllPrices.ClientRequest(),
                        TimeSpan.FromDays(1),
                        false,
                        refresh,
                        false
                    )
                    .ConfigureAwait(false);
            }

            /// <summary>
            /// The codes sequence is assigned to the request as given: it is not copied, checked
            /// for null or enumerated here. Any deferred enumeration therefore happens wherever the
            /// helper or the request first reads it.
            /// </summary>
            public async Task<MethodResult<GetPricesByCodes.Result>> GetPricesByCodes(IEnumerable<string> codes, bool refresh)
            {
                // Argument order matters because the three booleans are positional: refresh must
                // stay in the fourth slot, between the two fixed false values.
                return await _dataService.GetDataAsync<GetPricesByCodes.ClientRequest, MethodResult<GetPricesByCodes.Result>>
                    (
                        new GetPricesByCodes.ClientRequest { Codes = codes },
                        TimeSpan.FromDays(1),
                        false,
                        refresh,
                        false
                    )
                    .ConfigureAwait(false);
            }

            /// <summary>
            /// Wraps the department id in a request with no range check, so zero or negative ids
            /// reach the helper unchanged.
            /// </summary>
            public async Task<MethodResult<GetPricesByDepartment.Result>> GetPricesByDepartment(int departmentId, bool refresh)
            {
                return await _dataService.GetDataAsync<GetPricesByDepartment.ClientRequest, MethodResult<GetPricesByDepartment.Result>>
                    (
                        new GetPricesByDepartment.ClientRequest { DepartmentId = departmentId },
                        TimeSpan.FromDays(1),
                        false,
                        refresh,
                        false
                    )
                    .ConfigureAwait(false);
            }
            
            /// <summary>
            /// Follows the same pattern keyed by section id. Its call lines are indented
            /// differently from the methods above, but the arguments are identical apart from the
            /// request.
            /// </summary>
            public async Task<MethodResult<GetPricesByDepartmentSection.Result>> GetPricesByDepartmentSection(int sectionId, bool refresh)
            {
                return await _dataService.GetDataAsync<GetPricesByDepartmentSection.ClientRequest, MethodResult<GetPricesByDepartmentSection.Result>>
                (
                    new GetPricesByDepartmentSection.ClientRequest { SectionId = sectionId },
                    TimeSpan.FromDays(1),
                    false, 
                    refresh,
                    false
                )
                .ConfigureAwait(false);
            }
            
            /// <summary>
            /// Filters by diagnostic id and passes the value through without validation.
            /// </summary>
            public async Task<MethodResult<GetPricesByDiagnostic.Result>> GetPricesByDiagnostic(int diagnosticId, bool refresh)
            {
                return await _dataService.GetDataAsync<GetPricesByDiagnostic.ClientRequest, MethodResult<GetPricesByDiagnostic.Result>>
                (
                    new GetPricesByDiagnostic.ClientRequest { DiagnosticId = diagnosticId },
                    TimeSpan.FromDays(1),
                    false,
                    refresh,
                    false
                )
                .ConfigureAwait(false);
            }

            /// <summary>
            /// Filters by employee id. The request and its result type are distinct from
            /// GetEmployeeExamPrices below, which takes no id.
            /// </summary>
            public async Task<MethodResult<GetPricesByEmployee.Result>> GetPricesByEmployee(int employeeId, bool refresh)
            {
                return await _dataService.GetDataAsync<GetPricesByEmployee.ClientRequest, MethodResult<GetPricesByEmployee.Result>>
                (
                    new GetPricesByEmployee.ClientRequest { EmployeeId = employeeId },
                    TimeSpan.FromDays(1),
                    false,
                    refresh,
                    false
                )
                .ConfigureAwait(false);
            }

            /// <summary>
            /// Filters by operation id and passes the value through without validation.
            /// </summary>
            public async Task<MethodResult<GetPricesByOperation.Result>> GetPricesByOperation(int operationId, bool refresh)
            {
                return await _dataService.GetDataAsync<GetPricesByOperation.ClientRequest, MethodResult<GetPricesByOperation.Result>>
                (
                    new GetPricesByOperation.ClientRequest { OperationId = operationId },
                    TimeSpan.FromDays(1),
                    false,
                    refresh,
                    false
                )
                .ConfigureAwait(false);
            }

            /// <summary>
            /// Filters by therapy id and passes the value through without validation.
            /// </summary>
            public async Task<MethodResult<GetPricesByTherapy.Result>> GetPricesByTherapy(int therapyId, bool refresh)
            {
                return await _dataService.GetDataAsync<GetPricesByTherapy.ClientRequest, MethodResult<GetPricesByTherapy.Result>>
                (
                    new GetPricesByTherapy.ClientRequest { TherapyId = therapyId },
                    TimeSpan.FromDays(1),
                    false,
                    refresh,
                    false
                )
                .ConfigureAwait(false);
            }

            /// <summary>
            /// Like GetAllPrices, this sends a request with no parameters, so the refresh flag is
            /// the only input the caller controls.
            /// </summary>
            public async Task<MethodResult<GetEmployeeExamPrices.Result>> GetEmployeeExamPrices(bool refresh)
            {
                // Uses the same one-day TimeSpan and boolean pattern as every other query.
                return await _dataService.GetDataAsync<GetEmployeeExamPrices.ClientRequest, MethodResult<GetEmployeeExamPrices.Result>>
                    (
                        new GetEmployeeExamPrices.ClientRequest(),
                        TimeSpan.FromDays(1),
                        false,
                        refresh,
                        false
                    )
                    .ConfigureAwait(false);
            }
        }
    }
}
