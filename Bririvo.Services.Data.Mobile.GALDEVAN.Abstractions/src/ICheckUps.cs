/*
 * Fetches the check-up list, and the details of one check-up by int id, each call taking a refresh
 * flag.
 */
using Bririvo.Common;
using static Bririvo.Site.Api.Abstractions.Data.CheckUps;

namespace Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;

public interface ICheckUps
{
	Task<MethodResult<GetCheckUps.Result>> GetCheckUps(bool refresh);

	Task<MethodResult<GetCheckUpDetails.Result>> GetCheckUpDetails(int checkUpId, bool refresh);
}
