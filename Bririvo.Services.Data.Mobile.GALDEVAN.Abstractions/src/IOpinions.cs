/*
 * Declares the asynchronous, paged queries for opinion data: one detail lookup by integer id, a
 * full list, and lists filtered by department, diagnostic, disease, employee, operation or
 * therapy. Results come back as MethodResult around the nested Result types of the imported
 * Opinions class.
 */
using Bririvo.Common;
using static Bririvo.Site.Api.Abstractions.Data.Opinions;

namespace Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions
{
    public interface IOpinions
    {
        Task<MethodResult<GetOpinionDetails.Result>> GetOpinionDetails(int opinionId, bool refresh);
        /// <summary>
        /// Every list method takes skip, take and a nullable chunkLength before the refresh flag,
        /// so the caller supplies the paging position on each call.
        /// </summary>
        Task<MethodResult<GetOpinions.Result>> GetOpinions(int skip, int take, int? chunkLength, bool refresh);
        Task<MethodResult<GetOpinionsByDepartment.Result>> GetOpinionsByDepartment(int departmentId, int skip, int take, int? chunkLength, bool refresh);
        Task<MethodResult<GetOpinionsByDiagnostic.Result>> GetOpinionsByDiagnostic(int diagnosticId, int skip, int take, int? chunkLength, bool refresh);
        Task<MethodResult<GetOpinionsByDisease.Result>> GetOpinionsByDisease(int diseaseId, int skip, int take, int? chunkLength, bool refresh);
        Task<MethodResult<GetOpinionsByEmployee.Result>> GetOpinionsByEmployee(int employeeId, int skip, int take, int? chunkLength, bool refresh);
        Task<MethodResult<GetOpinionsByOperation.Result>> GetOpinionsByOperation(int operationId, int skip, int take, int? chunkLength, bool refresh);
        Task<MethodResult<GetOpinionsByTherapy.Result>> GetOpinionsByTherapy(int therapyId, int skip, int take, int? chunkLength, bool refresh);
    }
}
