/*
 * Fetches the list of centers as a MethodResult, with a refresh flag passed to the implementation.
 */
using Bririvo.Common;
using static Bririvo.Site.Api.Abstractions.Data.Centers;

namespace Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;

public interface ICenters
{
	Task<MethodResult<GetCenters.Result>> GetCenters(bool refresh);
}
