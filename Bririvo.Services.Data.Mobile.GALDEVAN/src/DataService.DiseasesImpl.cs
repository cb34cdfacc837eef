/*
 * Exposes disease queries for the mobile data layer. Each method builds a site API client request
 * from the caller's argument and hands it to the owning DataService's GetDataAsync. The awaited
 * MethodResult is returned unchanged. The methods differ only in request type, the id property set
 * and the time span passed. The caller's refresh flag is forwarded as the fourth argument, and the
 * third and fifth boolean arguments are false in every method.
 */
using System;
using System.Threading.Tasks;
using Bririvo.Common;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using KB1SiteApi = Bririvo.Site.Api.Abstractions;

namespace Bririvo.Services.Data.Mobile.GALDEVAN;

public partial class DataService : IDataService
{
	public partial class DiseasesImpl : IDiseases
	{
		/// <summary>
		/// The owning DataService that every query goes through. It is set only by the constructor.
		/// </summary>
		private DataService _dataService;

		/// <summary>
		/// Stores the reference as given without a null check. A null here surfaces as a
		/// NullReferenceException on the first query, not at construction.
		/// </summary>
		public DiseasesImpl(DataService dataService) => _dataService = dataService;

		/// <summary>
		/// The only query whose request carries no id, so every call sends an identical request
		/// object apart from the refresh flag.
		/// </summary>
		public async Task<MethodResult<KB1SiteApi.Data.Diseases.GetDiseases.Result>> GetDiseases(bool refresh)
		{
			// Argument order matters: request, time span, false, the caller's refresh, false.
			// Swapping refresh into another boolean slot would compile silently because all three
			// are bool.
			return await _dataService.GetDataAsync<KB1SiteApi.Data.Diseases.GetDiseases.ClientRequest, MethodResult<KB1SiteApi.Data.Diseases.GetDiseases.Result>>(
				new KB1SiteApi.Data.Diseases.GetDiseases.ClientRequest(),
				TimeSpan.FromDays(1),
				false,
				refresh,
				false).ConfigureAwait(false);
		}

		/// <summary>
		/// Passes one hour instead of the one day used by every other method here.
		/// </summary>
		public async Task<MethodResult<KB1SiteApi.Data.Diseases.GetDiseaseDetails.Result>> GetDiseaseDetails(
			int diseaseId,
			bool refresh)
		{
			// The id goes into DiseaseId as passed. Zero or negative values are not rejected here
			// and reach GetDataAsync unchanged.
			return await _dataService.GetDataAsync<KB1SiteApi.Data.Diseases.GetDiseaseDetails.ClientRequest, MethodResult<KB1SiteApi.Data.Diseases.GetDiseaseDetails.Result>>(
				new KB1SiteApi.Data.Diseases.GetDiseaseDetails.ClientRequest { DiseaseId = diseaseId },
				TimeSpan.FromHours(1),
				false,
				refresh,
				false).ConfigureAwait(false);
		}

		/// <summary>
		/// Filters by article. Same one-day span and flag pattern as GetDiseases, with the id
		/// copied into ArticleId.
		/// </summary>
		public async Task<MethodResult<KB1SiteApi.Data.Diseases.GetDiseasesByArticle.Result>> GetDiseasesByArticle(int articleId, bool refresh)
		{
			return await _dataService.GetDataAsync<KB1SiteApi.Data.Diseases.GetDiseasesByArticle.ClientRequest, MethodResult<KB1SiteApi.Data.Diseases.GetDiseasesByArticle.Result>>(
				new KB1SiteApi.Data.Diseases.GetDiseasesByArticle.ClientRequest { ArticleId = articleId },
				TimeSpan.FromDays(1),
				false,
				refresh,
				false).ConfigureAwait(false);
		}

		/// <summary>
		/// The department id is placed in DepartmentId without validation.
		/// </summary>
		public async Task<MethodResult<KB1SiteApi.Data.Diseases.GetDiseasesByDepartment.Result>> GetDiseasesByDepartment(int departmentId, bool refresh)
		{
			return await _dataService.GetDataAsync<KB1SiteApi.Data.Diseases.GetDiseasesByDepartment.ClientRequest, MethodResult<KB1SiteApi.Data.Diseases.GetDiseasesByDepartment.Result>>(
				new KB1SiteApi.Data.Diseases.GetDiseasesByDepartment.ClientRequest { DepartmentId = departmentId },
				TimeSpan.FromDays(1),
				false,
				refresh,
				false).ConfigureAwait(false);
		}

		/// <summary>
		/// The parameter is named sectionId and maps to the request's SectionId property.
		/// </summary>
		public async Task<MethodResult<KB1SiteApi.Data.Diseases.GetDiseasesByDepartmentSection.Result>> GetDiseasesByDepartmentSection(int sectionId, bool refresh)
		{
			return await _dataService.GetDataAsync<KB1SiteApi.Data.Diseases.GetDiseasesByDepartmentSection.ClientRequest, MethodResult<KB1SiteApi.Data.Diseases.GetDiseasesByDepartmentSection.Result>>(
				new KB1SiteApi.Data.Diseases.GetDiseasesByDepartmentSection.ClientRequest { SectionId = sectionId },
				TimeSpan.FromDays(1),
				false,
				refresh,
				false).ConfigureAwait(false);
		}

		/// <summary>
		/// The diagnostic id is copied into DiagnosticId and sent with the one-day span.
		/// </summary>
		public async Task<MethodResult<KB1SiteApi.Data.Diseases.GetDiseasesByDiagnostic.Result>> GetDiseasesByDiagnostic(int diagnosticId, bool refresh)
		{
			return await _dataService.GetDataAsync<KB1SiteApi.Data.Diseases.GetDiseasesByDiagnostic.ClientRequest, MethodResult<KB1SiteApi.Data.Diseases.GetDiseasesByDiagnostic.Result>>(
				new KB1SiteApi.Data.Diseases.GetDiseasesByDiagnostic.ClientRequest { DiagnosticId = diagnosticId },
				TimeSpan.FromDays(1),
				false,
				refresh,
				false).ConfigureAwait(false);
		}

		/// <summary>
		/// The employee id goes into EmployeeId. Otherwise identical to the other by-id lookups.
		/// </summary>
		public async Task<MethodResult<KB1SiteApi.Data.Diseases.GetDiseasesByEmployee.Result>> GetDiseasesByEmployee(int employeeId, bool refresh)
		{
			return await _dataService.GetDataAsync<KB1SiteApi.Data.Diseases.GetDiseasesByEmployee.ClientRequest, MethodResult<KB1SiteApi.Data.Diseases.GetDiseasesByEmployee.Result>>(
				new KB1SiteApi.Data.Diseases.GetDiseasesByEmployee.ClientRequest { EmployeeId = employeeId },
				TimeSpan.FromDays(1),
				false,
				refresh,
				false).ConfigureAwait(false);
		}

		/// <summary>
		/// The operation id goes into OperationId. The refresh flag is forwarded unchanged.
		/// </summary>
		public async Task<MethodResult<KB1SiteApi.Data.Diseases.GetDiseasesByOperation.Result>> GetDiseasesByOperation(int operationId, bool refresh)
		{
			return await _dataService.GetDataAsync<KB1SiteApi.Data.Diseases.GetDiseasesByOperation.ClientRequest, MethodResult<KB1SiteApi.Data.Diseases.GetDiseasesByOperation.Result>>(
				new KB1SiteApi.Data.Diseases.GetDiseasesByOperation.ClientRequest { OperationId = operationId },
				TimeSpan.FromDays(1),
				false,
				refresh,
				false).ConfigureAwait(false);
		}

		/// <summary>
		/// The therapy id is copied into TherapyId and passed with the one-day span.
		/// </summary>
		public async Task<MethodResult<KB1SiteApi.Data.Diseases.GetDiseasesByTherapy.Result>> GetDiseasesByTherapy(int therapyId, bool refresh)
		{
			return await _dataService.GetDataAsync<KB1SiteApi.Data.Diseases.GetDiseasesByTherapy.ClientRequest, MethodResult<KB1SiteApi.Data.Diseases.GetDiseasesByTherapy.Result>>(
				new KB1SiteApi.Data.Diseases.GetDiseasesByTherapy.ClientRequest { TherapyId = therapyId },
				TimeSpan.FromDays(1),
				false,
				refresh,
				false).ConfigureAwait(false);
		}

		/// <summary>
		/// Last lookup, by video. The id goes into VideoId, and ConfigureAwait(false) means the
		/// continuation does not resume on the captured context.
		/// </summary>
		public async Task<MethodResult<KB1SiteApi.Data.Diseases.GetDiseasesByVideo.Result>> GetDiseasesByVideo(int videoId, bool refresh)
		{
			return await _dataService.GetDataAsync<KB1SiteApi.Data.Diseases.GetDiseasesByVideo.ClientRequest, MethodResult<KB1SiteApi.Data.Diseases.GetDiseasesByVideo.Result>>(
				new KB1SiteApi.Data.Diseases.GetDiseasesByVideo.ClientRequest { VideoId = videoId },
				TimeSpan.FromDays(1),
				false,
				refresh,
				false).ConfigureAwait(false);
		}
	}
}
