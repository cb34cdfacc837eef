/*
 * Lists a phone's active car passes, creates or updates a pass for a date and a car, and clears
 * cached pass and payment data.
 */
using Bririvo.Common;
using Bririvo.Services.Passes.Abstractions;

namespace Bririvo.Services.Passes.Mobile.Abstractions;

/// <summary>
/// Car passes ordered by phone number.
/// </summary>
public interface IPassService
{
    Task<List<CarPass>> GetActiveCarPassesAsync(PhoneNumber phone, bool refresh);
    Task<MethodResult<CarPassCreateResult>> CreateOrUpdateCarPassAsync(Guid? passId, PhoneNumber phone, DateTime date, string carModel, string carNumber);
    Task ClearActiveCarPassesCacheAsync();
    Task ClearPaymentRelatedCacheAsync();
}
