/*
 * Supplies operation details by wrapping the operation id in a GetOperationDetails request and
 * passing it to DataService's GetDataAsync with a one-day span, the refresh flag and two false
 * flags.
 */
using System;
using System.Threading.Tasks;
using Bririvo.Common;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using static Bririvo.Site.Api.Abstractions.Data.Operations;

namespace Bririvo.Services.Data.Mobile.GALDEVAN;

public partial class DataService
{
    public partial class OperationsImpl(DataService dataService) : IOperations
    {
        private DataService _dataService = dataService;

        /// <summary>
        /// Awaits with ConfigureAwait(false), so the continuation does not have to resume on the
        /// caller's synchronization context.
        /// </summary>
        public async Task<MethodResult<GetOperationDetails.Result>> GetOperationDetails(int operationId,
            bool refresh)
        {
            return await _dataService.GetDataAsync<GetOperationDetails.ClientRequest,
                MethodResult<GetOperationDetails.Result>>(
                new GetOperationDetails.ClientRequest { OperationId = operationId },
                TimeSpan.FromDays(1),
                false,
                refresh,
                false).ConfigureAwait(false);
        }
    }
}
