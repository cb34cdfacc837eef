/*
 * Declares asynchronous price queries: all prices, employee exam prices, prices for a set of
 * codes, and prices filtered by the integer id of a department, department section, diagnostic,
 * employee, operation or therapy. Every method takes a refresh flag and returns MethodResult
 * around the nested Result types of the imported Prices class.
 */
using Bririvo.Common;
using static Bririvo.Site.Api.Abstractions.Data.Prices;

namespace Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions
{
    public interface IPrices
    {
        Task<MethodResult<GetAllPrices.Result>> GetAllPrices(bool refresh);
        Task<MethodResult<GetEmployeeExamPrices.Result>> GetEmployeeExamPrices(bool refresh);
        /// <summary>
        /// The only lookup keyed by strings; codes may be any enumerable sequence.
        /// </summary>
        Task<MethodResult<GetPricesByCodes.Result>> GetPricesByCodes(IEnumerable<string> codes, bool refresh);
        Task<MethodResult<GetPricesByDepartment.Result>> GetPricesByDepartment(int departmentId, bool refresh);
        Task<MethodResult<GetPricesByDepartmentSection.Result>> GetPricesByDepartmentSection(int sectionId, bool refresh);
        Task<MethodResult<GetPricesByDiagnostic.Result>> GetPricesByDiagnostic(int diagnosticId, bool refresh);
        Task<MethodResult<GetPricesByEmployee.Result>> GetPricesByEmployee(int employeeId, bool refresh);
        Task<MethodResult<GetPricesByOperation.Result>> GetPricesByOperation(int operationId, bool refresh);
        Task<MethodResult<GetPricesByTherapy.Result>> GetPricesByTherapy(int therapyId, bool refresh);
    }
}
