/*
 * Exposes article lookups as one async method per query. Each method builds the matching Articles
 * ClientRequest from its arguments and hands it to _dataService.GetDataAsync, typed by that
 * request and a MethodResult of the matching Result. Every call also passes the same three-hour
 * TimeSpan, a false flag and the caller's refresh flag, whose handling lies inside GetDataAsync.
 * The methods keep no state of their own and need no call order; the _dataService reference is all
 * they share, and results come back as GetDataAsync returns them.
 */
using System;
using System.Threading.Tasks;
using Bririvo.Common;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;

namespace Bririvo.Services.Data.Mobile.GALDEVAN
{
    public partial class DataService: IDataService
    {
        public partial class ArticlesImpl : IArticles
        {
            /// <summary>
            /// The categories request is built with no properties set, so apart from refresh every
            /// call sends an identical request.
            /// </summary>
            public async Task<MethodResult<Site.Api.Abstractions.Data.Articles.GetArticleCategories.Result>> ExecuteGetArticleCategoriesAsync(
                bool refresh)
            {
                // ConfigureAwait(false) lets the code after the await resume on any thread instead
                // of the captured synchronization context.
                return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Articles.GetArticleCategories.ClientRequest, MethodResult
                    <Site.Api.Abstractions.Data.Articles.GetArticleCategories.Result>>(
                    new Site.Api.Abstractions.Data.Articles.GetArticleCategories.ClientRequest
                    {
                    },
                    TimeSpan.FromHours(3), false, refresh).ConfigureAwait(false);
            }

            /// <summary>
            /// Only the article id goes into the request, and it is not checked here, so zero or
            /// negative ids are forwarded as given.
            /// </summary>
            public async Task<MethodResult<Site.Api.Abstractions.Data.Articles.GetArticleDetails.Result>> ExecuteGetArticleDetailsAsync(
                int articleId, 
                bool refresh)
            {
                // The three-hour TimeSpan and false flag match every other method in this class;
                // only refresh varies per call.
                return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Articles.GetArticleDetails.ClientRequest, MethodResult
                    <Site.Api.Abstractions.Data.Articles.GetArticleDetails.Result>>(
                    new Site.Api.Abstractions.Data.Articles.GetArticleDetails.ClientRequest
                    {
                        ArticleId = articleId
                    },
                    TimeSpan.FromHours(3), false, refresh).ConfigureAwait(false);
            }

            /// <summary>
            /// The paged lookups share one shape: an id plus skip and take, all copied into the
            /// request without range checks.
            /// </summary>
            public async Task<MethodResult<Site.Api.Abstractions.Data.Articles.GetArticlesByCategory.Result>> ExecuteGetArticlesByCategoryAsync(
                int categoryId, 
                int skip,
                int take,
                bool refresh)
            {
                // For example, categoryId 5, skip 20 and take 10 produce a request with CategoryId
                // = 5, Skip = 20 and Take = 10.
                return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Articles.GetArticlesByCategory.ClientRequest, MethodResult
                    <Site.Api.Abstractions.Data.Articles.GetArticlesByCategory.Result>>(
                    new Site.Api.Abstractions.Data.Articles.GetArticlesByCategory.ClientRequest
                    {
                        CategoryId = categoryId,
                        Skip = skip,
                        Take = take
                    },
                    TimeSpan.FromHours(3), false, refresh).ConfigureAwait(false);
            }

            /// <summary>
            /// The department id is the filter here; skip and take pass through exactly as for
            /// categories.
            /// </summary>
            public async Task<MethodResult<Site.Api.Abstractions.Data.Articles.GetArticlesByDepartment.Result>> ExecuteGetArticlesByDepartmentAsync(
                int departmentId, int skip,
                int take,
                bool refresh)
            {
                // Same fixed TimeSpan and flag as the other lookups, so changing them for one
                // query means editing only this call.
                return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Articles.GetArticlesByDepartment.ClientRequest, MethodResult
                    <Site.Api.Abstractions.Data.Articles.GetArticlesByDepartment.Result>>(
                    new Site.Api.Abstractions.Data.Articles.GetArticlesByDepartment.ClientRequest
                    {
                        DepartmentId = departmentId,
                        Skip = skip,
                        Take = take
                    },
                    TimeSpan.FromHours(3), false, refresh).ConfigureAwait(false);
            }

            /// <summary>
            /// The section id fills the request's SectionId property; skip and take are forwarded
            /// unchanged.
            /// </summary>
            public async Task<MethodResult<Site.Api.Abstractions.Data.Articles.GetArticlesByDepartmentSection.Result>> ExecuteGetArticlesByDepartmentSectionAsync(
                int sectionId, 
                int skip,
                int take,
                bool refresh)
            {
                // Builds the section request the same way as the department and category lookups.
                return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Articles.GetArticlesByDepartmentSection.ClientRequest, MethodResult
                    <Site.Api.Abstractions.Data.Articles.GetArticlesByDepartmentSection.Result>>(
                    new Site.Api.Abstractions.Data.Articles.GetArticlesByDepartmentSection.ClientRequest
                    {
                        SectionId = sectionId,
                        Skip = skip,
                        Take = take
                    },
                    TimeSpan.FromHours(3), false, refresh);
            }

            /// <summary>
            /// The diagnostic id is copied into DiagnosticId with no validation, along with skip
            /// and take.
            /// </summary>
            public async Task<MethodResult<Site.Api.Abstractions.Data.Articles.GetArticlesByDiagnostic.Result>> ExecuteGetArticlesByDiagnosticAsync(
                int diagnosticId, 
                int skip,
                int take,
                bool refresh)
            {
                // Awaited with ConfigureAwait(false) and returns whatever MethodResult
                // GetDataAsync produces.
                return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Articles.GetArticlesByDiagnostic.ClientRequest, MethodResult
                    <Site.Api.Abstractions.Data.Articles.GetArticlesByDiagnostic.Result>>(
                    new Site.Api.Abstractions.Data.Articles.GetArticlesByDiagnostic.ClientRequest
                    {
                        DiagnosticId = diagnosticId,
                        Skip = skip,
                        Take = take
                    },
                    TimeSpan.FromHours(3), false, refresh).ConfigureAwait(false);
            }

            /// <summary>
            /// The disease id becomes DiseaseId; negative or zero skip and take values reach
            /// GetDataAsync as given.
            /// </summary>
            public async Task<MethodResult<Site.Api.Abstractions.Data.Articles.GetArticlesByDisease.Result>> ExecuteGetArticlesByDiseaseAsync(
                int diseaseId, 
                int skip,
                int take,
                bool refresh)
            {
                // Uses the disease-specific request and result types as the generic arguments so
                // GetDataAsync deserializes to the right shape.
                return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Articles.GetArticlesByDisease.ClientRequest, MethodResult
                    <Site.Api.Abstractions.Data.Articles.GetArticlesByDisease.Result>>(
                    new Site.Api.Abstractions.Data.Articles.GetArticlesByDisease.ClientRequest
                    {
                        DiseaseId = diseaseId,
                        Skip = skip,
                        Take = take
                    },
                    TimeSpan.FromHours(3), false, refresh).ConfigureAwait(false);
            }

            /// <summary>
            /// The employee id fills EmployeeId; paging arguments are passed unchanged.
            /// </summary>
            public async Task<MethodResult<Site.Api.Abstractions.Data.Articles.GetArticlesByEmployee.Result>> ExecuteGetArticlesByEmployeeAsync(
                int employeeId, 
                int skip,
                int take,
                bool refresh)
            {
                // Same three-hour TimeSpan, false flag and refresh forwarding as every other
                // method here.
                return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Articles.GetArticlesByEmployee.ClientRequest, MethodResult
                    <Site.Api.Abstractions.Data.Articles.GetArticlesByEmployee.Result>>(
                    new Site.Api.Abstractions.Data.Articles.GetArticlesByEmployee.ClientRequest
                    {
                        EmployeeId = employeeId,
                        Skip = skip,
                        Take = take
                    },
                    TimeSpan.FromHours(3), false, refresh).ConfigureAwait(false);
            }

            /// <summary>
            /// The operation id fills OperationId, with skip and take copied as given.
            /// </summary>
            public async Task<MethodResult<Site.Api.Abstractions.Data.Articles.GetArticlesByOperation.Result>> ExecuteGetArticlesByOperationAsync(
                int operationId, 
                int skip,
                int take,
                bool refresh)
            {
                // The last lookup follows the common pattern: build the request, await
                // GetDataAsync, and return its MethodResult untouched.
                return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Articles.GetArticlesByOperation.ClientRequest, MethodResult
                    <Site.Api.Abstractions.Data.Articles.GetArticlesByOperation.Result>>(
                    new Site.Api.Abstractions.Data.Articles.GetArticlesByOperation.ClientRequest
                    {
                        OperationId = operationId,
                        Skip = skip,
                        Take = take
                    },
                    TimeSpan.FromHours(3), false, refresh).ConfigureAwait(false);
            }
        }
    }
}
