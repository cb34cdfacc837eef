/*
 * Declares the car pass calls keyed by PhoneNumber: create or update a pass, list active passes,
 * and drop the active-pass list from cache.
 */
using Bririvo.Common;
using Bririvo.Services.Passes.Abstractions;
using static Bririvo.Site.Api.Abstractions.Data.Passes;

namespace Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions
{
    public interface IPasses
    {
        /// <summary>
        /// passId is nullable, so this one method covers both creating and updating a pass.
        /// </summary>
        Task<MethodResult<CarPassCreateResult>> CreateOrUpdateCarPass(Guid? passId, PhoneNumber phone,
            DateTime date, string carModel, string carNumber);
        Task DeleteActiveCarPassesFromCache(PhoneNumber phone);
        Task<MethodResult<GetActiveCarPasses.Result>> GetActiveCarPasses(PhoneNumber phone, bool refresh);
    }
}
