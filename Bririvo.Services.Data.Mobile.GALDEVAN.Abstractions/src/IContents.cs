/*
 * Fetches content details by Guid id, the same type as the keys in DataConstants.Contents.
 */
using Bririvo.Common;
using static Bririvo.Site.Api.Abstractions.Data.Contents;

namespace Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;

public interface IContents
{
	Task<MethodResult<GetContentDetails.Result>> GetContentDetails(Guid contentId, bool refresh);
}
