using System;
using System.Threading.Tasks;
using Bririvo.Common;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;

namespace Bririvo.Services.Data.Mobile.GALDEVAN
	{
	public partial class DataService : IDataService
		{

		public partial class ArticlesImpl : IArticles
			{

			/// <summary>
			/// Cached for 3 hours. Skip and take are part of the request, so each page is
			/// presumably its own cache entry; a refresh of one page leaves the other pages as they
			/// were.
			/// </summary>
			public async Task<MethodResult<Site.Api.Abstractions.Data.Articles.GetArticlesByOperation.Result>> GetArticlesByOperation(int operationId, int skip, int take, bool refresh) => await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Articles.GetArticlesByOperation.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Articles.GetArticlesByOperation.Result>>(new Site.Api.Abstractions.Data.Articles.GetArticlesByOperation.ClientRequest { OperationId = operationId, Skip = skip, Take = take }, TimeSpan.FromHours(3), refresh: refresh, isUniversalTime: false).ConfigureAwait(false);

			/// <summary>
			/// Paging and cache lifetime match GetArticlesByOperation, so a list built from both
			/// sources keeps its pages equally fresh.
			/// </summary>
			public async Task<MethodResult<Site.Api.Abstractions.Data.Articles.GetArticlesByTherapy.Result>> GetArticlesByTherapy(int therapyId, int skip, int take, bool refresh) => await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Articles.GetArticlesByTherapy.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Articles.GetArticlesByTherapy.Result>>(new Site.Api.Abstractions.Data.Articles.GetArticlesByTherapy.ClientRequest { TherapyId = therapyId, Skip = skip, Take = take }, TimeSpan.FromHours(3), refresh: refresh, isUniversalTime: false).ConfigureAwait(false);

			}

		/// <summary>
		/// Wraps the sign-in token call. It goes through the same DataService entry point as the
		/// cached reads, but through a different overload.
		/// </summary>
		public class AuthImpl : IAuth
			{
			private DataService _dataService;

			public AuthImpl(DataService dataService)
				{
				_dataService = dataService;
				}

			/// <summary>
			/// The token request uses the overload that takes no cache lifetime and passes false
			/// where the others pass refresh, so it keeps no three-hour entry like the lists do.
			/// The data argument is passed as an untyped object, so its shape is settled only by
			/// the server.
			/// </summary>
			public async Task<MethodResult<Site.Api.Abstractions.Data.Auth.GetJwt.Result>> GetJwt(object data) => await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Auth.GetJwt.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Auth.GetJwt.Result>>(new Site.Api.Abstractions.Data.Auth.GetJwt.ClientRequest { Data = data }, false).ConfigureAwait(false);

			}

		public class CentersImpl : ICenters
			{
			private DataService _dataService;

			public CentersImpl(DataService dataService)
				{
				_dataService = dataService;
				}

			/// <summary>
			/// The request carries no fields, so every call shares one cache entry for 3 hours
			/// unless refresh is set.
			/// </summary>
			public async Task<MethodResult<Site.Api.Abstractions.Data.Centers.GetCenters.Result>> GetCenters(bool refresh) => await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Centers.GetCenters.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Centers.GetCenters.Result>>(new Site.Api.Abstractions.Data.Centers.GetCenters.ClientRequest { }, TimeSpan.FromHours(3), refresh: refresh, isUniversalTime: false).ConfigureAwait(false);

			}

		public class CheckUpsImpl : ICheckUps
			{
			private DataService _dataService;

			public CheckUpsImpl(DataService dataService)
				{
				_dataService = dataService;
				}

			/// <summary>
			/// Check-ups use a 1-hour lifetime, shorter than the 3 hours used for centers and
			/// department lists.
			/// </summary>
			public async Task<MethodResult<Site.Api.Abstractions.Data.CheckUps.GetCheckUps.Result>> GetCheckUps(bool refresh) => await _dataService.GetDataAsync<Site.Api.Abstractions.Data.CheckUps.GetCheckUps.ClientRequest, MethodResult<Site.Api.Abstractions.Data.CheckUps.GetCheckUps.Result>>(new Site.Api.Abstractions.Data.CheckUps.GetCheckUps.ClientRequest { }, TimeSpan.FromHours(1), refresh: refresh, isUniversalTime: false).ConfigureAwait(false);

			/// <summary>
			/// Each check-up id forms its own request and is held for 1 hour. A refresh here does
			/// not touch the list from GetCheckUps.
			/// </summary>
			public async Task<MethodResult<Site.Api.Abstractions.Data.CheckUps.GetCheckUpDetails.Result>> GetCheckUpDetails(int checkUpId, bool refresh) => await _dataService.GetDataAsync<Site.Api.Abstractions.Data.CheckUps.GetCheckUpDetails.ClientRequest, MethodResult<Site.Api.Abstractions.Data.CheckUps.GetCheckUpDetails.Result>>(new Site.Api.Abstractions.Data.CheckUps.GetCheckUpDetails.ClientRequest { CheckUpId = checkUpId }, TimeSpan.FromHours(1), refresh: refresh, isUniversalTime: false).ConfigureAwait(false);
			}

		public class ContentsImpl : IContents
			{
			private DataService _dataService;

			public ContentsImpl(DataService dataService)
				{
				_dataService = dataService;
				}

			/// <summary>
			/// Content ids are Guids, while the other lookups take ints. Details are held for 1
			/// hour.
			/// </summary>
			public async Task<MethodResult<Site.Api.Abstractions.Data.Contents.GetContentDetails.Result>> GetContentDetails(Guid contentId, bool refresh) => await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Contents.GetContentDetails.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Contents.GetContentDetails.Result>>(new Site.Api.Abstractions.Data.Contents.GetContentDetails.ClientRequest { ContentId = contentId }, TimeSpan.FromHours(1), refresh: refresh, isUniversalTime: false).ConfigureAwait(false);

			}

		public class DepartmentsImpl : IDepartments
			{
			private DataService _dataService;

			public DepartmentsImpl(DataService dataService)
				{
				_dataService = dataService;
				}

			/// <summary>
			/// No lifetime or isUniversalTime is passed here, unlike every other cached call, so
			/// the defaults of that GetDataAsync overload decide how long department details are
			/// held.
			/// </summary>
			public async Task<MethodResult<Site.Api.Abstractions.Data.Departments.GetDepartmentDetails.Result>> GetDepartmentDetails(int departmentId, bool refresh) => await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Departments.GetDepartmentDetails.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Departments.GetDepartmentDetails.Result>>(new Site.Api.Abstractions.Data.Departments.GetDepartmentDetails.ClientRequest { DepartmentId = departmentId }, refresh: refresh).ConfigureAwait(false);

			public async Task<MethodResult<Site.Api.Abstractions.Data.Departments.GetDepartments.Result>> GetDepartments(bool refresh) => await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Departments.GetDepartments.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Departments.GetDepartments.Result>>(new Site.Api.Abstractions.Data.Departments.GetDepartments.ClientRequest(), TimeSpan.FromHours(3), refresh: refresh, isUniversalTime: false).ConfigureAwait(false);

			public async Task<MethodResult<Site.Api.Abstractions.Data.Departments.GetDepartmentsByArticle.Result>> GetDepartmentsByArticle(int articleId, bool refresh) => await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Departments.GetDepartmentsByArticle.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Departments.GetDepartmentsByArticle.Result>>(new Site.Api.Abstractions.Data.Departments.GetDepartmentsByArticle.ClientRequest { ArticleId = articleId }, TimeSpan.FromHours(3), refresh: refresh, isUniversalTime: false).ConfigureAwait(false);

			/// <summary>
			/// The disease lookup keeps entries for 1 hour, while the article and opinion lookups
			/// beside it keep them for 3.
			/// </summary>
			public async Task<MethodResult<Site.Api.Abstractions.Data.Departments.GetDepartmentsByDisease.Result>> GetDepartmentsByDisease(int diseaseId, bool refresh) => await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Departments.GetDepartmentsByDisease.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Departments.GetDepartmentsByDisease.Result>>(new Site.Api.Abstractions.Data.Departments.GetDepartmentsByDisease.ClientRequest { DiseaseId = diseaseId }, TimeSpan.FromHours(1), refresh: refresh, isUniversalTime: false).ConfigureAwait(false);

			/// <summary>
			/// Each opinion id forms its own request and is held for 3 hours.
			/// </summary>
			public async Task<MethodResult<Site.Api.Abstractions.Data.Departments.GetDepartmentsByOpinion.Result>> GetDepartmentsByOpinion(int opinionId, bool refresh) => await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Departments.GetDepartmentsByOpinion.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Departments.GetDepartmentsByOpinion.Result>>(new Site.Api.Abstractions.Data.Departments.GetDepartmentsByOpinion.ClientRequest { OpinionId = opinionId }, TimeSpan.FromHours(3), refresh: refresh, isUniversalTime: false).ConfigureAwait(false);
			}
		}
	}
