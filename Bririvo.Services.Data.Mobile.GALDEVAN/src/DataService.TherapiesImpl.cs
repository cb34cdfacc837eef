/*
 * Fetches therapy lists filtered by department, department section, disease, equipment, video or
 * article. Each method puts its single id into the matching ClientRequest and passes it to the
 * enclosing data service's GetDataAsync, with a one-day cache duration and the caller's refresh
 * flag. Only the department lookup has a shortcut: when the full therapy list is already cached,
 * it filters that list locally instead of sending a department request.
 */
using System.Linq;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Bririvo.Common;
using static Bririvo.Site.Api.Abstractions.Data.Therapies;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;

namespace Bririvo.Services.Data.Mobile.GALDEVAN
{
    public partial class DataService : IDataService
    {
        #region Nested types

        public partial class TherapiesImpl : ITherapies
        {

            #region ITherapies

            /// <summary>
            /// The shortcut runs only when allowCachedTherapyList is set and the full list is
            /// cached within the window. Otherwise, or when that list comes back null or empty, the
            /// method falls through to the department request.
            /// </summary>
            public async Task<MethodResult<GetTherapiesByDepartment.Result>> GetTherapiesByDepartment(int departmentId, bool refresh, bool allowCachedTherapyList = false)
            {
                // One duration serves both the cache probe and the fallback request, so both judge
                // freshness by the same one-day window.
                var cacheDuration = TimeSpan.FromDays(1);
                // The probe uses an empty GetTherapies request, so it checks for the unfiltered
                // list, not a list for this department.
                if (allowCachedTherapyList && await this._dataService.GetIsDataAvailableInCacheAsync(new GetTherapies.ClientRequest(), cacheDuration).ConfigureAwait(false))
                {
                    var therapies = await this.GetTherapies(refresh).ConfigureAwait(false);
                    // A null result, null Data or an empty list all give false here, which sends
                    // control to the department request.
                    if ((therapies?.Data?.Any()).GetValueOrDefault())
                    {
                        var result = new GetTherapiesByDepartment.Result();
                        // Each item is cast to MethodItemBase to read DepartmentId, and an item of
                        // another type throws InvalidCastException. With departmentId 5, only
                        // items whose DepartmentId is 5 are kept. An empty filtered result is
                        // still returned, with no fallback.
                        result.AddRange(therapies.Data.Where(o =>
                            ((Site.Api.Abstractions.Data.Base.MethodItemBase)o).DepartmentId == departmentId));
                        // The returned result is built from the full-list result and the filtered
                        // items.
                        return MethodResult<GetTherapiesByDepartment.Result>.FromMethodResult(therapies, result);
                    }
                }

                var result2 = await this._dataService.GetDataAsync<GetTherapiesByDepartment.ClientRequest, MethodResult<GetTherapiesByDepartment.Result>>(new GetTherapiesByDepartment.ClientRequest()
                {
                    DepartmentId = departmentId,
                }, cacheDuration, false, refresh).ConfigureAwait(false);
                return result2;
            }

            /// <summary>
            /// Same request pattern as the department fallback, but with no cached-list shortcut.
            /// </summary>
            public async Task<MethodResult<GetTherapiesByDepartmentSection.Result>> GetTherapiesByDepartmentSection(int sectionId, bool refresh)
            {
                var result = await this._dataService.GetDataAsync<GetTherapiesByDepartmentSection.ClientRequest, MethodResult<GetTherapiesByDepartmentSection.Result>>(new GetTherapiesByDepartmentSection.ClientRequest()
                {
                    SectionId = sectionId,
                }, TimeSpan.FromDays(1), false, refresh).ConfigureAwait(false);
                return result;
            }

            public async Task<MethodResult<GetTherapiesByDisease.Result>> GetTherapiesByDisease(int diseaseId, bool refresh)
            {
                var result = await this._dataService.GetDataAsync<GetTherapiesByDisease.ClientRequest, MethodResult<GetTherapiesByDisease.Result>>(new GetTherapiesByDisease.ClientRequest()
                {
                    DiseaseId = diseaseId,
                }, TimeSpan.FromDays(1), false, refresh).ConfigureAwait(false);
                return result;
            }

            public async Task<MethodResult<GetTherapiesByEquipment.Result>> GetTherapiesByEquipment(int equipmentId, bool refresh)
            {
                var result = await this._dataService.GetDataAsync<GetTherapiesByEquipment.ClientRequest, MethodResult<GetTherapiesByEquipment.Result>>(new GetTherapiesByEquipment.ClientRequest()
                {
                    EquipmentId = equipmentId,
                }, TimeSpan.FromDays(1), false, refresh).ConfigureAwait(false);
                return result;
            }

            public async Task<MethodResult<GetTherapiesByVideo.Result>> GetTherapiesByVideo(int videoId, bool refresh)
            {
                var result = await this._dataService.GetDataAsync<GetTherapiesByVideo.ClientRequest, MethodResult<GetTherapiesByVideo.Result>>(new GetTherapiesByVideo.ClientRequest()
                {
                    VideoId = videoId,
                }, TimeSpan.FromDays(1), false, refresh).ConfigureAwait(false);
                return result;
            }

            public async Task<MethodResult<GetTherapiesByArticle.Result>> GetTherapiesByArticle(int articleId, bool refresh)
            {
                var result = await this._dataService.GetDataAsync<GetTherapiesByArticle.ClientRequest, MethodResult<GetTherapiesByArticle.Result>>(new GetTherapiesByArticle.ClientRequest()
                {
                    ArticleId = articleId,
                }, TimeSpan.FromDays(1), false, refresh).ConfigureAwait(false);
                // Like the other lookups, the service's result is returned as given.
                return result;
            }

            #endregion
        }

        #endregion
    }
}
