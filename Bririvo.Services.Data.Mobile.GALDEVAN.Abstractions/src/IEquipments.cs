/*
 * Declares equipment queries: the list and details, lookups by department, diagnostic, operation
 * or therapy id, and equipment sections per department. Each call takes a refresh flag and returns
 * its result in a MethodResult.
 */
using Bririvo.Common;
using static Bririvo.Site.Api.Abstractions.Data.Equipments;

namespace Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;

public interface IEquipments
{
	Task<MethodResult<GetEquipmentDetails.Result>> GetEquipmentDetails(int equipmentId, bool refresh);

	Task<MethodResult<GetEquipments.Result>> GetEquipments(bool refresh);

	Task<MethodResult<GetEquipmentsByDepartment.Result>> GetEquipmentsByDepartment(int departmentId, bool refresh);

	Task<MethodResult<GetEquipmentsByDiagnostic.Result>> GetEquipmentsByDiagnostic(int diagnosticId, bool refresh);

	Task<MethodResult<GetEquipmentsByOperation.Result>> GetEquipmentsByOperation(int operationId, bool refresh);

	Task<MethodResult<GetEquipmentsByTherapy.Result>> GetEquipmentsByTherapy(int therapyId, bool refresh);

	/// <summary>
	/// Returns sections rather than equipment items, and like GetEquipmentsByDepartment it takes a
	/// department id.
	/// </summary>
	Task<MethodResult<GetEquipmentSectionsByDepartment.Result>> GetEquipmentSectionsByDepartment(int departmentId,
		bool refresh);
}
