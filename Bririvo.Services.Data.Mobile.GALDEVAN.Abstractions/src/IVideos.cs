/*
 * Declares asynchronous video lookups, each wrapping its result type from the statically imported
 * Videos class in a MethodResult. Categories and single-video details take no paging, while
 * GetVideos and the filtered lists add skip and take.
 */
using Bririvo.Common;
using static Bririvo.Site.Api.Abstractions.Data.Videos;

namespace Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions
{
    /// <summary>
    /// Video lists are paged with skip and take, for example skip 0 and take 20 for the first page.
    /// </summary>
    public interface IVideos
    {
        Task<MethodResult<GetVideoCategories.Result>> GetVideoCategories(bool refresh);
        Task<MethodResult<GetVideoDetails.Result>> GetVideoDetails(int videoId, bool refresh);
        Task<MethodResult<GetVideos.Result>> GetVideos(int skip, int take, bool refresh);
        /// <summary>
        /// Each filtered list takes its filter id first, then the same skip and take as GetVideos;
        /// skip 10 and take 10 ask for the second page of ten.
        /// </summary>
        Task<MethodResult<GetVideosByCategory.Result>> GetVideosByCategory(int categoryId, int skip, int take, bool refresh);
        Task<MethodResult<GetVideosByDepartment.Result>> GetVideosByDepartment(int departmentId, int skip, int take, bool refresh);
        Task<MethodResult<GetVideosByDiagnostic.Result>> GetVideosByDiagnostic(int diagnosticId, int skip, int take, bool refresh);
        Task<MethodResult<GetVideosByEmployee.Result>> GetVideosByEmployee(int employeeId, int skip, int take, bool refresh);
        Task<MethodResult<GetVideosByOperation.Result>> GetVideosByOperation(int operationId, int skip, int take, bool refresh);
        Task<MethodResult<GetVideosByTherapy.Result>> GetVideosByTherapy(int therapyId, int skip, int take, bool refresh);
    }
}
