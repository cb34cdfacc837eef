/*
 * Serves department lookups by building a request object from the Departments API types and
 * handing it to the enclosing service's generic GetDataAsync, then returning the MethodResult it
 * yields unchanged. Every method passes the same trailing arguments: a one-hour TimeSpan, false,
 * and the caller's refresh flag. The methods differ only in the request type and which id, if any,
 * they set on it.
 */
using System;
using System.Threading.Tasks;
using Bririvo.Common;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using static Bririvo.Site.Api.Abstractions.Data.Departments;

namespace Bririvo.Services.Data.Mobile.GALDEVAN;

public partial class DataService : IDataService
{
	public partial class DepartmentsImpl : IDepartments
	{
		/// <summary>
		/// Sends a ClientRequest with no key because the full list needs none. The refresh flag is
		/// forwarded as is, and ConfigureAwait(false) lets the continuation run without returning
		/// to the caller's synchronization context.
		/// </summary>
		public async Task<MethodResult<GetDepartments.Result>> GetDepartments(bool refresh)
		{
			return await _dataService.GetDataAsync<GetDepartments.ClientRequest, MethodResult<GetDepartments.Result>>(new GetDepartments.ClientRequest(),
				TimeSpan.FromHours(1), false, refresh).ConfigureAwait(false);
		}

		/// <summary>
		/// Follows the GetDepartments pattern with a parameterless categories request.
		/// </summary>
		public async Task<MethodResult<GetDepartmentCategories.Result>> GetDepartmentCategories(bool refresh)
		{
			return await _dataService.GetDataAsync<GetDepartmentCategories.ClientRequest, MethodResult<GetDepartmentCategories.Result>>(new GetDepartmentCategories.ClientRequest(),
				TimeSpan.FromHours(1), false, refresh).ConfigureAwait(false);
		}

		public async Task<MethodResult<GetDepartmentDetails.Result>> GetDepartmentDetails(int departmentId, bool refresh)
		{
			// The departmentId is copied into the request with no range check, so zero or negative
			// values reach GetDataAsync as given.
			return await _dataService.GetDataAsync<GetDepartmentDetails.ClientRequest, MethodResult<GetDepartmentDetails.Result>>(new GetDepartmentDetails.ClientRequest { DepartmentId = departmentId },
				TimeSpan.FromHours(1), false, refresh).ConfigureAwait(false);
		}

		public async Task<MethodResult<GetDepartmentPhones.Result>> GetDepartmentPhones(int departmentId, bool refresh)
		{
			// Phones are keyed by department id in the same way as details.
			return await _dataService.GetDataAsync<GetDepartmentPhones.ClientRequest, MethodResult<GetDepartmentPhones.Result>>(new GetDepartmentPhones.ClientRequest { DepartmentId = departmentId },
				TimeSpan.FromHours(1), false, refresh).ConfigureAwait(false);
		}

		public async Task<MethodResult<GetDepartmentSections.Result>> GetDepartmentSections(int departmentId, bool refresh)
		{
			// Sections are requested with the same department id.
			return await _dataService.GetDataAsync<GetDepartmentSections.ClientRequest, MethodResult<GetDepartmentSections.Result>>(new GetDepartmentSections.ClientRequest { DepartmentId = departmentId },
				TimeSpan.FromHours(1), false, refresh).ConfigureAwait(false);
		}

		public async Task<MethodResult<GetDepartmentSectionDetails.Result>> GetDepartmentSectionDetails(int sectionId, bool refresh)
		{
			// Unlike the three methods above, this request sets SectionId, so the argument is a
			// section id, not a department id.
			return await _dataService.GetDataAsync<GetDepartmentSectionDetails.ClientRequest, MethodResult<GetDepartmentSectionDetails.Result>>(new GetDepartmentSectionDetails.ClientRequest { SectionId = sectionId },
				TimeSpan.FromHours(1), false, refresh).ConfigureAwait(false);
		}

		public async Task<MethodResult<GetDepartmentsByArticle.Result>> GetDepartmentsByArticle(int articleId, bool refresh)
		{
			// The four lookups from here on each set a different id property on their own request
			// type: ArticleId, DiseaseId, OpinionId or VideoId. Each id is passed through
			// unchecked.
			return await _dataService.GetDataAsync<GetDepartmentsByArticle.ClientRequest, MethodResult<GetDepartmentsByArticle.Result>>(new GetDepartmentsByArticle.ClientRequest { ArticleId = articleId },
				TimeSpan.FromHours(1), false, refresh).ConfigureAwait(false);
		}

		public async Task<MethodResult<GetDepartmentsByDisease.Result>> GetDepartmentsByDisease(int diseaseId, bool refresh)
		{
			return await _dataService.GetDataAsync<GetDepartmentsByDisease.ClientRequest, MethodResult<GetDepartmentsByDisease.Result>>(new GetDepartmentsByDisease.ClientRequest { DiseaseId = diseaseId },
				TimeSpan.FromHours(1), false, refresh).ConfigureAwait(false);
		}

		public async Task<MethodResult<GetDepartmentsByOpinion.Result>> GetDepartmentsByOpinion(int opinionId, bool refresh)
		{
			return await _dataService.GetDataAsync<GetDepartmentsByOpinion.ClientRequest, MethodResult<GetDepartmentsByOpinion.Result>>(new GetDepartmentsByOpinion.ClientRequest { OpinionId = opinionId },
				TimeSpan.FromHours(1), false, refresh).ConfigureAwait(false);
		}

		public async Task<MethodResult<GetDepartmentsByVideo.Result>> GetDepartmentsByVideo(int videoId, bool refresh)
		{
			// As in every method here, the GetDataAsync result is awaited and returned without
			// inspection. Failures therefore reach the caller as whatever MethodResult or
			// exception that call produces.
			return await _dataService.GetDataAsync<GetDepartmentsByVideo.ClientRequest, MethodResult<GetDepartmentsByVideo.Result>>(new GetDepartmentsByVideo.ClientRequest { VideoId = videoId },
				TimeSpan.FromHours(1), false, refresh).ConfigureAwait(false);
		}
	}
}
