/*
 * Handles car passes through the enclosing DataService: creating or updating a pass, reading a
 * phone's active passes, and deleting data held for that read. The read and the delete each build
 * a GetActiveCarPasses request that holds only the phone.
 */
using Bririvo.Common;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using static Bririvo.Site.Api.Abstractions.Data.Passes.CreateOrUpdateCarPass;
using Bririvo.Services.Passes.Abstractions;

namespace Bririvo.Services.Data.Mobile.GALDEVAN
{
    public partial class DataService
    {
        public class PassesImpl : IPasses
        {
            private DataService _dataService;

            public PassesImpl(DataService dataService)
            {
                _dataService = dataService;
            }

            public async Task<MethodResult<CarPassCreateResult>> CreateOrUpdateCarPass(Guid? passId, PhoneNumber phone, DateTime date, string carModel, string? carNumber)
            {
                // Through the using static import, the unqualified ClientRequest resolves to
                // CreateOrUpdateCarPass's nested request type. This call uses the two-argument
                // GetDataAsync form, with no TimeSpan or refresh flag.
                return await _dataService.GetDataAsync<ClientRequest, MethodResult<CarPassCreateResult>>(new ClientRequest
                {
                    PassId = passId
                    , Phone = phone
                    , Date = date
                    , CarModel = carModel
                    , CarNumber = carNumber
                }, true).ConfigureAwait(false);
            }

            public async Task DeleteActiveCarPassesFromCache(PhoneNumber phone)
            {
                // Only Phone is set, exactly as in GetActiveCarPasses, so for a given phone both
                // calls hand DataService equal request contents.
                await _dataService.DeleteDataFromCacheAsync<Site.Api.Abstractions.Data.Passes.GetActiveCarPasses.ClientRequest>(new Site.Api.Abstractions.Data.Passes.GetActiveCarPasses.ClientRequest
                {
                    Phone = phone
                }).ConfigureAwait(false);
            }

            public async Task<MethodResult<Site.Api.Abstractions.Data.Passes.GetActiveCarPasses.Result>> GetActiveCarPasses(PhoneNumber phone, bool refresh)
            {
                // Unlike the opinion lookups, which pass three hours and false, this call passes a
                // ten-minute TimeSpan and true for both fixed flags.
                return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Passes.GetActiveCarPasses.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Passes.GetActiveCarPasses.Result>>(new Site.Api.Abstractions.Data.Passes.GetActiveCarPasses.ClientRequest
                {
                    Phone = phone
                }, TimeSpan.FromMinutes(10), true, refresh, true).ConfigureAwait(false);
            }
        }
    }
}
