/*
 * Declares two Telegram lookups keyed by PhoneNumber: a yes-or-no check as MethodResult<bool>, and
 * a URL query returning a nested Result.
 */
using Bririvo.Common;
using static Bririvo.Site.Api.Abstractions.Data.Telegram;

namespace Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions
{
    public interface ITelegram
    {
        Task<MethodResult<bool>> CheckTelegramByPhone(PhoneNumber phone);
        Task<MethodResult<GetTelegramUrlByPhone.Result>> GetTelegramUrlByPhone(PhoneNumber phone);
    }
}
