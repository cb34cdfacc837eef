/*
 * Declares diagnostic queries: the list and details, and lookups by related article, department,
 * section, disease, equipment or video id. It also covers batch schedules and the diagnostics
 * available for appointment. Each call takes a refresh flag and returns its result inside
 * MethodResult.
 */
using Bririvo.Common;
using static Bririvo.Site.Api.Abstractions.Data.Diagnostics;

namespace Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;

public interface IDiagnostics
{
	Task<MethodResult<GetDiagnosticDetails.Result>> GetDiagnosticDetails(int diagnosticId, bool refresh);

	Task<MethodResult<GetDiagnostics.Result>> GetDiagnostics(bool refresh);

	Task<MethodResult<GetDiagnosticsByArticle.Result>> GetDiagnosticsByArticle(int articleId, bool refresh);

	/// <summary>
	/// allowCachedDiagnosticList defaults to false. As with any C# optional parameter, the default
	/// is compiled into each call site.
	/// </summary>
	Task<MethodResult<GetDiagnosticsByDepartment.Result>> GetDiagnosticsByDepartment(int departmentId, bool refresh,
		bool allowCachedDiagnosticList = false);

	Task<MethodResult<GetDiagnosticsByDepartmentSection.Result>> GetDiagnosticsByDepartmentSection(int sectionId,
		bool refresh);

	Task<MethodResult<GetDiagnosticsByDisease.Result>> GetDiagnosticsByDisease(int diseaseId, bool refresh);

	Task<MethodResult<GetDiagnosticsByEquipment.Result>> GetDiagnosticsByEquipment(int equipmentId, bool refresh);

	Task<MethodResult<GetDiagnosticsByVideo.Result>> GetDiagnosticsByVideo(int videoId, bool refresh);

	/// <summary>
	/// Takes an array of ids, so schedules for several diagnostics come from one call.
	/// </summary>
	Task<MethodResult<GetDiagnosticSchedules.Result>> GetDiagnosticSchedules(int[] diagnosticIds, bool refresh);

	Task<MethodResult<GetDiagnosticsWithAppointment.Result>> GetDiagnosticsWithAppointment(bool refresh);
}
