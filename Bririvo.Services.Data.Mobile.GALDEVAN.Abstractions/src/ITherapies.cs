/*
 * Declares asynchronous therapy queries: a full list, one detail lookup by integer id, and lists
 * filtered by article, department, department section, disease, equipment or video. Every method
 * takes a refresh flag and returns MethodResult around the nested Result types of the imported
 * Therapies class.
 */
using Bririvo.Common;
using static Bririvo.Site.Api.Abstractions.Data.Therapies;

namespace Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions
{
    public interface ITherapies
    {
        Task<MethodResult<GetTherapies.Result>> GetTherapies(bool refresh);
        Task<MethodResult<GetTherapiesByArticle.Result>> GetTherapiesByArticle(int articleId, bool refresh);
        /// <summary>
        /// allowCachedTherapyList is optional and defaults to false, so callers may pass only the
        /// department id and the refresh flag.
        /// </summary>
        Task<MethodResult<GetTherapiesByDepartment.Result>> GetTherapiesByDepartment(int departmentId, bool refresh, bool allowCachedTherapyList = false);
        Task<MethodResult<GetTherapiesByDepartmentSection.Result>> GetTherapiesByDepartmentSection(int sectionId, bool refresh);
        Task<MethodResult<GetTherapiesByDisease.Result>> GetTherapiesByDisease(int diseaseId, bool refresh);
        Task<MethodResult<GetTherapiesByEquipment.Result>> GetTherapiesByEquipment(int equipmentId, bool refresh);
        Task<MethodResult<GetTherapiesByVideo.Result>> GetTherapiesByVideo(int videoId, bool refresh);
        Task<MethodResult<GetTherapyDetails.Result>> GetTherapyDetails(int therapyId, bool refresh);
    }
}
