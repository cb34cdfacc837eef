/*
 * Operation lists are fetched through the owning service's GetDataAsync. Each method wraps its one
 * id into a typed client request and passes a one-day span, false and the caller's refresh flag.
 * GetOperationsByDepartment can instead answer from the full operation list. When asked, it checks
 * whether that list is available in the cache for the same one-day span, loads it through
 * GetOperations and filters it locally. Otherwise it sends its own department request.
 */
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Web;
using Bririvo.Common;
using Bririvo.Common.Mobile.Messages;
using Bririvo.Services.Data.Mobile.Abstractions;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Bririvo.Services.Net.Mobile.Abstractions;
using static Bririvo.Site.Api.Abstractions.Data.Operations;
using GetOperations = Bririvo.Site.Api.Abstractions.Data.Operations.GetOperations;
using GetOperationsByArticle = Bririvo.Site.Api.Abstractions.Data.Operations.GetOperationsByArticle;
using GetOperationsByDepartmentSection = Bririvo.Site.Api.Abstractions.Data.Operations.GetOperationsByDepartmentSection;
using GetOperationsByDisease = Bririvo.Site.Api.Abstractions.Data.Operations.GetOperationsByDisease;
using GetOperationsByEmployee = Bririvo.Site.Api.Abstractions.Data.Operations.GetOperationsByEmployee;
using GetOperationsByEquipment = Bririvo.Site.Api.Abstractions.Data.Operations.GetOperationsByEquipment;
using GetOperationsByVideo = Bririvo.Site.Api.Abstractions.Data.Operations.GetOperationsByVideo;

namespace Bririvo.Services.Data.Mobile.GALDEVAN;

public partial class DataService
{
	public partial class OperationsImpl : IOperations
	{
		/// <summary>
		/// The request has no fields, so every call sends the same request shape. It is also the
		/// request whose cache the department lookup checks before reusing this method.
		/// </summary>
		public async Task<MethodResult<GetOperations.Result>> GetOperations(bool refresh)
		{
			return await _dataService.GetDataAsync<GetOperations.ClientRequest, MethodResult<GetOperations.Result>>( new GetOperations.ClientRequest(), TimeSpan.FromDays( 1 ), false, refresh ).ConfigureAwait( false );
		}

		/// <summary>
		/// The article id is the only field set on the request; the call is otherwise the same as
		/// in GetOperations.
		/// </summary>
		public async Task<MethodResult<GetOperationsByArticle.Result>> GetOperationsByArticle(int articleId, bool refresh)
		{
			GetOperationsByArticle.ClientRequest clientRequest = new GetOperationsByArticle.ClientRequest() {ArticleId = articleId};
			return await _dataService.GetDataAsync<GetOperationsByArticle.ClientRequest, MethodResult<GetOperationsByArticle.Result>>( clientRequest, TimeSpan.FromDays( 1 ), false, refresh ).ConfigureAwait( false );
		}

		/// <summary>
		/// With allowCachedOperationList left at false, this acts like the other lookups and sends
		/// a department request straight away.
		/// </summary>
		public async Task<MethodResult<GetOperationsByDepartment.Result>> GetOperationsByDepartment(int departmentId, bool refresh, bool allowCachedOperationList = false)
		{
			// The span is held in one variable so that the cache check and the remote call below
			// use the same one-day span.
			TimeSpan cacheTimeSpan = TimeSpan.FromDays( 1 );

			//-----------------------------------------------------------
			// POLICY remote => local
			if (allowCachedOperationList)
			{
				// Тут проверяем доступность данных в ЛОКАЛЬНОЙ базе, и при положительном ответе, вызываем локальный метод GetOperations().
				GetOperations.ClientRequest request = new GetOperations.ClientRequest();
				// This asks about the full-list request, not the department one, because the full
				// list is what gets filtered below.
				bool localDataAvailable = await _dataService.GetIsDataAvailableInCacheAsync<GetOperations.ClientRequest>( request, cacheTimeSpan ).ConfigureAwait( false );
				if (localDataAvailable)
				{
					// Refresh is passed through, so the full list is requested with the caller's
					// refresh flag rather than a fixed one.
					MethodResult<GetOperations.Result> methodResult1 = await GetOperations( refresh ).ConfigureAwait( false );
					// A null result, null data or an empty list all fall through to the department
					// request below rather than returning nothing.
					if (methodResult1?.Data?.Any() == true)
					{
						GetOperationsByDepartment.Result result1 = new();
						// For example, a full list with operations in departments 5, 5 and 7 and a
						// departmentId of 5 gives a result of two. A departmentId of 9 gives an
						// empty result, which is returned as is without sending the department
						// request.
						result1.AddRange( methodResult1.Data.Where( o => o.DepartmentId == departmentId ) );

						// The returned result is built from the full-list result together with the
						// filtered items.
						MethodResult<GetOperationsByDepartment.Result> methodResult2 = MethodResult<GetOperationsByDepartment.Result>.FromMethodResult( methodResult1, result1 );
						return methodResult2;
					}
				}
			}
			//-----------------------------------------------------------

			GetOperationsByDepartment.ClientRequest clientRequest = new GetOperationsByDepartment.ClientRequest() {DepartmentId = departmentId};
			// This line is reached when cached reuse was not asked for, when the cache check
			// returned false, or when the full list came back null or empty.
			return await _dataService.GetDataAsync<GetOperationsByDepartment.ClientRequest, MethodResult<GetOperationsByDepartment.Result>>( clientRequest, cacheTimeSpan, false, refresh ).ConfigureAwait( false );
		}

		/// <summary>
		/// The remaining lookups follow the same pattern as GetOperationsByArticle: one id in the
		/// request, a one-day span, false and refresh.
		/// </summary>
		public async Task<MethodResult<GetOperationsByDepartmentSection.Result>> GetOperationsByDepartmentSection(int sectionId, bool refresh)
		{
			GetOperationsByDepartmentSection.ClientRequest clientRequest = new GetOperationsByDepartmentSection.ClientRequest() {SectionId = sectionId};
			return await _dataService.GetDataAsync<GetOperationsByDepartmentSection.ClientRequest, MethodResult<GetOperationsByDepartmentSection.Result>>( clientRequest, TimeSpan.FromDays( 1 ), false, refresh ).ConfigureAwait( false );
		}

		public async Task<MethodResult<GetOperationsByDisease.Result>> GetOperationsByDisease(int diseaseId, bool refresh)
		{
			GetOperationsByDisease.ClientRequest clientRequest = new GetOperationsByDisease.ClientRequest() {DiseaseId = diseaseId};
			return await _dataService.GetDataAsync<GetOperationsByDisease.ClientRequest, MethodResult<GetOperationsByDisease.Result>>( clientRequest, TimeSpan.FromDays( 1 ), false, refresh ).ConfigureAwait( false );
		}

		public async Task<MethodResult<GetOperationsByEmployee.Result>> GetOperationsByEmployee(int employeeId, bool refresh)
		{
			GetOperationsByEmployee.ClientRequest clientRequest = new GetOperationsByEmployee.ClientRequest() {EmployeeId = employeeId};
			return await _dataService.GetDataAsync<GetOperationsByEmployee.ClientRequest, MethodResult<GetOperationsByEmployee.Result>>( clientRequest, TimeSpan.FromDays( 1 ), false, refresh ).ConfigureAwait( false );
		}

		public async Task<MethodResult<GetOperationsByEquipment.Result>> GetOperationsByEquipment(int equipmentId, bool refresh)
		{
			GetOperationsByEquipment.ClientRequest clientRequest = new GetOperationsByEquipment.ClientRequest() {EquipmentId = equipmentId};
			return await _dataService.GetDataAsync<GetOperationsByEquipment.ClientRequest, MethodResult<GetOperationsByEquipment.Result>>( clientRequest, TimeSpan.FromDays( 1 ), false, refresh ).ConfigureAwait( false );
		}

		public async Task<MethodResult<GetOperationsByVideo.Result>> GetOperationsByVideo(int videoId, bool refresh)
		{
			GetOperationsByVideo.ClientRequest clientRequest = new GetOperationsByVideo.ClientRequest() {VideoId = videoId};
			return await _dataService.GetDataAsync<GetOperationsByVideo.ClientRequest, MethodResult<GetOperationsByVideo.Result>>( clientRequest, TimeSpan.FromDays( 1 ), false, refresh ).ConfigureAwait( false );
		}

	}

}
