/*
 * Each method wraps its arguments in a typed client request and hands it to the enclosing
 * DataService's generic GetDataAsync, returning the MethodResult that call produces. OpinionsImpl
 * keeps no state beyond the DataService captured by its primary constructor, so how a request is
 * fetched, and what the TimeSpan and flag arguments mean, is decided there. Every call passes the
 * same three-hour TimeSpan and two fixed false flags, and forwards only the caller's refresh flag.
 * The awaits use ConfigureAwait(false), so continuations don't resume on the caller's
 * synchronization context.
 */
using CommunityToolkit.Mvvm.Messaging;
using System.Collections.Concurrent;
using System.Text.Json;
using System.Web;
using Bririvo.Common;
using Bririvo.Common.Services;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Bririvo.Site.Api.Abstractions.Data;
using static Bririvo.Site.Api.Abstractions.Data.Departments;
using static Bririvo.Site.Api.Abstractions.Data.Diseases;
using static Bririvo.Site.Api.Abstractions.Data.Employees;
using static Bririvo.Site.Api.Abstractions.Data.Equipments;
using static Bririvo.Site.Api.Abstractions.Data.Operations;
using static Bririvo.Site.Api.Abstractions.Data.Opinions;

namespace Bririvo.Services.Data.Mobile.GALDEVAN
{
	public partial class DataService : IDataService
	{
		/// <summary>
		/// The captured dataService is the only dependency; every method below routes through its
		/// GetDataAsync, with the request and result types as the two generic arguments.
		/// </summary>
		public class OpinionsImpl(DataService dataService) : IOpinions
		{
			/// <summary>
			/// Paging values are copied as given and not checked here, so a negative skip or take
			/// reaches GetDataAsync unchanged, and a null chunkLength stays null in the request.
			/// </summary>
			public async Task<MethodResult<GetOpinions.Result>> GetOpinions(int skip, int take, int? chunkLength,
				bool refresh)
			{
				// The fourth argument is the caller's refresh flag; the third and fifth are always
				// false in this class.
				return await dataService.GetDataAsync<GetOpinions.ClientRequest,
						MethodResult<GetOpinions.Result>>(new GetOpinions.ClientRequest
						{
							Skip = skip,
							Take = take,
							ChunkLength = chunkLength
						}, TimeSpan.FromHours(3),
						false,
						refresh, false)
					.ConfigureAwait(false);
			}


			/// <summary>
			/// Unlike the list methods, the request holds only the opinion id, with no skip, take
			/// or chunk length.
			/// </summary>
			public async Task<MethodResult<GetOpinionDetails.Result>> GetOpinionDetails(int opinionId, bool refresh)
			{
				return await dataService.GetDataAsync<GetOpinionDetails.ClientRequest,
						MethodResult<GetOpinionDetails.Result>>(
						new GetOpinionDetails.ClientRequest { OpinionId = opinionId },
						TimeSpan.FromHours(3), false,
						refresh, false)
					.ConfigureAwait(false);
			}

			/// <summary>
			/// For example, GetOpinionsByDepartment(5, 20, 10, null, true) builds a request with
			/// DepartmentId 5, Skip 20, Take 10 and ChunkLength null, then forwards refresh as
			/// true.
			/// </summary>
			public async Task<MethodResult<GetOpinionsByDepartment.Result>> GetOpinionsByDepartment(int departmentId,
				int skip, int take, int? chunkLength, bool refresh)
			{
				return await dataService.GetDataAsync<GetOpinionsByDepartment.ClientRequest,
						MethodResult<GetOpinionsByDepartment.Result>>(
						new GetOpinionsByDepartment.ClientRequest
						{
							DepartmentId = departmentId,
							Skip = skip, Take = take, ChunkLength = chunkLength
						}, TimeSpan.FromHours(3),
						false,
						refresh,
						false)
					.ConfigureAwait(false);
			}

			/// <summary>
			/// The diagnostic id is the only field that differs from the department variant.
			/// </summary>
			public async Task<MethodResult<GetOpinionsByDiagnostic.Result>> GetOpinionsByDiagnostic(int diagnosticId,
				int skip, int take, int? chunkLength, bool refresh)
			{
				return await dataService.GetDataAsync<GetOpinionsByDiagnostic.ClientRequest,
						MethodResult<GetOpinionsByDiagnostic.Result>>(
						new GetOpinionsByDiagnostic.ClientRequest
						{
							DiagnosticId = diagnosticId,
							Skip = skip, Take = take, ChunkLength = chunkLength
						}, TimeSpan.FromHours(3),
						false,
						refresh,
						false)
					.ConfigureAwait(false);
			}

			/// <summary>
			/// Filters by disease id, with paging handled the same way as the other filtered lists.
			/// </summary>
			public async Task<MethodResult<GetOpinionsByDisease.Result>> GetOpinionsByDisease(int diseaseId, int skip,
				int take, int? chunkLength, bool refresh)
			{
				return await dataService.GetDataAsync<GetOpinionsByDisease.ClientRequest,
						MethodResult<GetOpinionsByDisease.Result>>(
						new GetOpinionsByDisease.ClientRequest
						{
							DiseaseId = diseaseId,
							Skip = skip, Take = take, ChunkLength = chunkLength
						}, TimeSpan.FromHours(3),
						false,
						refresh,
						false)
					.ConfigureAwait(false);
			}

			/// <summary>
			/// Filters by employee id and forwards the paging values unchanged.
			/// </summary>
			public async Task<MethodResult<GetOpinionsByEmployee.Result>> GetOpinionsByEmployee(int employeeId,
				int skip,
				int take, int? chunkLength, bool refresh)
			{
				return await dataService.GetDataAsync<GetOpinionsByEmployee.ClientRequest,
						MethodResult<GetOpinionsByEmployee.Result>>(
						new GetOpinionsByEmployee.ClientRequest
						{
							EmployeeId = employeeId,
							Skip = skip, Take = take, ChunkLength = chunkLength
						}, TimeSpan.FromHours(3),
						false,
						refresh,
						false)
					.ConfigureAwait(false);
			}

			/// <summary>
			/// Filters by operation id; the TimeSpan and flag arguments match the sibling methods.
			/// </summary>
			public async Task<MethodResult<GetOpinionsByOperation.Result>> GetOpinionsByOperation(int operationId,
				int skip,
				int take, int? chunkLength, bool refresh)
			{
				return await dataService.GetDataAsync<GetOpinionsByOperation.ClientRequest,
						MethodResult<GetOpinionsByOperation.Result>>(
						new GetOpinionsByOperation.ClientRequest
						{
							OperationId = operationId,
							Skip = skip, Take = take, ChunkLength = chunkLength
						}, TimeSpan.FromHours(3), false,
						refresh,
						false)
					.ConfigureAwait(false);
			}

			/// <summary>
			/// Filters by therapy id and is the last of the filtered list methods, all of which
			/// share one call shape.
			/// </summary>
			public async Task<MethodResult<GetOpinionsByTherapy.Result>> GetOpinionsByTherapy(int therapyId,
				int skip,
				int take, int? chunkLength, bool refresh)
			{
				return await dataService.GetDataAsync<GetOpinionsByTherapy.ClientRequest,
						MethodResult<GetOpinionsByTherapy.Result>>(
						new GetOpinionsByTherapy.ClientRequest
						{
							TherapyId = therapyId,
							Skip = skip, Take = take, ChunkLength = chunkLength
						}, TimeSpan.FromHours(3), false,
						refresh,
						false)
					.ConfigureAwait(false);
			}
		}
	}
}
