/*
 * Exchanges an untyped data object for a JWT result wrapped in MethodResult.
 */
using Bririvo.Common;
using static Bririvo.Site.Api.Abstractions.Data.Auth;

namespace Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;

public interface IAuth
{
	Task<MethodResult<GetJwt.Result>> GetJwt(object data);
}
