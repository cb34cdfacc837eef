/*
 * Declares the asynchronous queries for operation data: a full list, one detail lookup by integer
 * id, and lists filtered by article, department, department section, disease, employee, equipment
 * or video. Every method takes a refresh flag and returns MethodResult around the nested Result
 * types of the statically imported Operations class.
 */
using Bririvo.Common;
using static Bririvo.Site.Api.Abstractions.Data.Operations;

namespace Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions
{
    public interface IOperations
    {
        Task<MethodResult<GetOperationDetails.Result>> GetOperationDetails(int operationId, bool refresh);
        Task<MethodResult<GetOperations.Result>> GetOperations(bool refresh);
        Task<MethodResult<GetOperationsByArticle.Result>> GetOperationsByArticle(int articleId, bool refresh);
        /// <summary>
        /// allowCachedOperationList is optional and defaults to false, so callers may pass only the
        /// department id and the refresh flag.
        /// </summary>
        Task<MethodResult<GetOperationsByDepartment.Result>> GetOperationsByDepartment(int departmentId, bool refresh, bool allowCachedOperationList = false);
        Task<MethodResult<GetOperationsByDepartmentSection.Result>> GetOperationsByDepartmentSection(int sectionId, bool refresh);
        Task<MethodResult<GetOperationsByDisease.Result>> GetOperationsByDisease(int diseaseId, bool refresh);
        Task<MethodResult<GetOperationsByEmployee.Result>> GetOperationsByEmployee(int employeeId, bool refresh);
        Task<MethodResult<GetOperationsByEquipment.Result>> GetOperationsByEquipment(int equipmentId, bool refresh);
        Task<MethodResult<GetOperationsByVideo.Result>> GetOperationsByVideo(int videoId, bool refresh);
    }
}
