/*
 * Exposes equipment queries as thin async wrappers that each build a typed client request and hand
 * it to the enclosing DataService's generic GetDataAsync. Each call passes a time span, then the
 * caller's refresh flag between two fixed false flags, and awaits with ConfigureAwait(false). The
 * wrappers keep no state of their own beyond the DataService reference taken from the primary
 * constructor, so all fetching behavior sits in GetDataAsync. Each result comes back wrapped in a
 * MethodResult typed to the matching request's Result.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Bririvo.Common;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using static Bririvo.Site.Api.Abstractions.Data.Equipments;

namespace Bririvo.Services.Data.Mobile.GALDEVAN;

public partial class DataService
{
    public partial class EquipmentsImpl(DataService dataService) : IEquipments
    {
        /// <summary>
        /// Captured once from the primary constructor; every method here routes through this
        /// instance, so the wrapper is tied to the DataService that created it.
        /// </summary>
        private readonly DataService _dataService = dataService;

        public async Task<MethodResult<GetEquipments.Result>> GetEquipments(bool refresh)
        {
            // Every call goes through the shared GetDataAsync with false, refresh, false, so all equipment data comes from the same source with the same
            // flags.
            return await _dataService.GetDataAsync<GetEquipments.ClientRequest, MethodResult<GetEquipments.Result>>(
                new GetEquipments.ClientRequest(),
                TimeSpan.FromDays(1),
                false,
                refresh,
                false).ConfigureAwait(false);
        }

        /// <summary>
        /// This is the only method in this group that passes a one-hour span instead of one day;
        /// the equipment id travels on the request object.
        /// </summary>
        public async Task<MethodResult<GetEquipmentDetails.Result>> GetEquipmentDetails(int equipmentId,
            bool refresh)
        {
            return await _dataService.GetDataAsync<GetEquipmentDetails.ClientRequest,
                MethodResult<GetEquipmentDetails.Result>>(
                new GetEquipmentDetails.ClientRequest { EquipmentId = equipmentId },
                TimeSpan.FromHours(1),
                false,
                refresh,
                false).ConfigureAwait(false);
        }

        /// <summary>
        /// The department id is copied into the request without checks, so zero or negative values
        /// are forwarded as given.
        /// </summary>
        public async Task<MethodResult<GetEquipmentsByDepartment.Result>> GetEquipmentsByDepartment(int departmentId,
            bool refresh)
        {
            return await _dataService.GetDataAsync<GetEquipmentsByDepartment.ClientRequest,
                MethodResult<GetEquipmentsByDepartment.Result>>(
                new GetEquipmentsByDepartment.ClientRequest { DepartmentId = departmentId },
                TimeSpan.FromDays(1),
                false,
                refresh,
                false).ConfigureAwait(false);
        }

        /// <summary>
        /// This takes the same department id as GetEquipmentsByDepartment but uses a different
        /// request type, so GetDataAsync is called with different generic arguments.
        /// </summary>
        public async Task<MethodResult<GetEquipmentSectionsByDepartment.Result>>
            GetEquipmentSectionsByDepartment(int departmentId, bool refresh)
        {
            return await _dataService.GetDataAsync<GetEquipmentSectionsByDepartment.ClientRequest,
                MethodResult<GetEquipmentSectionsByDepartment.Result>>(
                new GetEquipmentSectionsByDepartment.ClientRequest { DepartmentId = departmentId },
                TimeSpan.FromDays(1),
                false,
                refresh,
                false).ConfigureAwait(false);
        }

        /// <summary>
        /// Forwards the diagnostic id with a one-day span, and the caller's refresh flag goes in
        /// the middle flag position.
        /// </summary>
        public async Task<MethodResult<GetEquipmentsByDiagnostic.Result>> GetEquipmentsByDiagnostic(int diagnosticId,
            bool refresh)
        {
            return await _dataService.GetDataAsync<GetEquipmentsByDiagnostic.ClientRequest,
                MethodResult<GetEquipmentsByDiagnostic.Result>>(
                new GetEquipmentsByDiagnostic.ClientRequest { DiagnosticId = diagnosticId },
                TimeSpan.FromDays(1),
                false,
                refresh,
                false).ConfigureAwait(false);
        }

        /// <summary>
        /// As with the other by-id lookups, the operation id is carried only on the request object,
        /// and nothing is checked here.
        /// </summary>
        public async Task<MethodResult<GetEquipmentsByOperation.Result>> GetEquipmentsByOperation(int operationId,
            bool refresh)
        {
            return await _dataService.GetDataAsync<GetEquipmentsByOperation.ClientRequest,
                MethodResult<GetEquipmentsByOperation.Result>>(
                new GetEquipmentsByOperation.ClientRequest { OperationId = operationId },
                TimeSpan.FromDays(1),
                false,
                refresh,
                false).ConfigureAwait(false);
        }

        /// <summary>
        /// The therapy lookup follows the same pattern: a one-day span and the caller's refresh
        /// flag forwarded unchanged.
        /// </summary>
        public async Task<MethodResult<GetEquipmentsByTherapy.Result>> GetEquipmentsByTherapy(int therapyId,
            bool refresh)
        {
            return await _dataService.GetDataAsync<GetEquipmentsByTherapy.ClientRequest,
                MethodResult<GetEquipmentsByTherapy.Result>>(
                new GetEquipmentsByTherapy.ClientRequest { TherapyId = therapyId },
                TimeSpan.FromDays(1),
                false,
                refresh,
                false).ConfigureAwait(false);
        }
    }
}
