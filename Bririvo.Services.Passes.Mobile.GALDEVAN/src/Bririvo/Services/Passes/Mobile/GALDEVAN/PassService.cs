/*
 * Exposes car pass operations for the mobile app by passing listing and create-or-update calls
 * straight to the data service's Passes member. Cache clearing also reads the user service for the
 * signed-in user's phone and the visitor service for the visitor's last confirmed phone. Each
 * phone's cached active passes are then dropped in turn.
 */
using Bririvo.Common;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Bririvo.Services.Passes.Abstractions;
using Bririvo.Services.Passes.Mobile.Abstractions;
using Bririvo.Services.Users.Mobile.Abstractions;
using Bririvo.Services.Visitors.Mobile.Abstractions;

namespace Bririvo.Services.Passes.Mobile.GALDEVAN;

public class PassService(IDataService dataService, IUserService userService, IVisitorService visitorService) : IPassService
    {
        private readonly IDataService _dataService = dataService;
        private readonly IUserService _userService = userService;
        private readonly IVisitorService _visitorService = visitorService;

        public async Task<List<CarPass>> GetActiveCarPassesAsync(PhoneNumber phone, bool refresh)
        {
            var result = await _dataService.Passes.GetActiveCarPasses(phone, refresh).ConfigureAwait(false);
            // A null response or null Data becomes an empty list, so callers never receive null.
            return result?.Data ?? [];
        }

        public async Task<MethodResult<CarPassCreateResult>> CreateOrUpdateCarPassAsync(Guid? passId, PhoneNumber phone, DateTime date, string carModel, string carNumber)
        {
            var result = await _dataService.Passes.CreateOrUpdateCarPass(passId, phone, date, carModel, carNumber).ConfigureAwait(false);
            // The data service's MethodResult is returned as is, without being checked or
            // unwrapped.
            return result;
        }

        public async Task ClearActiveCarPassesCacheAsync()
        {
            // Skipped when no user is signed in or the signed-in user has no phone.
            if (_userService.IsUserAuthenticated && _userService.User.Phone != null)
            {
                await _dataService.Passes.DeleteActiveCarPassesFromCache(_userService.User.Phone).ConfigureAwait(false);
            }

            //Drop cache with visitor's phone as well
            var visitor = await _visitorService.GetVisitorAsync().ConfigureAwait(false);
            // The visitor may be null, and the visitor's phone may match the user's, in which case
            // the same cache entry is deleted twice.
            if (visitor?.LastConfirmedPhone != null)
            {
                await _dataService.Passes.DeleteActiveCarPassesFromCache(visitor.LastConfirmedPhone).ConfigureAwait(false);
            }
        }

        public async Task ClearPaymentRelatedCacheAsync()
        {
            // Active car passes are the only cache this clears.
            await ClearActiveCarPassesCacheAsync().ConfigureAwait(false);
        }
    }
