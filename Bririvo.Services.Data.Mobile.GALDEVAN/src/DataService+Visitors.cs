/*
 * Sends visitor verification and form-data requests to the site API through the parent
 * DataService. Each method wraps its arguments in the matching ClientRequest type and awaits the
 * parent's GetDataAsync, which returns a MethodResult<bool>. Every call in VisitorsImpl goes
 * through the same _dataService. This code makes no call depend on another, so the caller decides
 * the order, for example sending a code before checking confirmation.
 */
#region

using System.Net.Mail;
using Bririvo.Common;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Bririvo.Services.Visitors.Abstractions;

#endregion

namespace Bririvo.Services.Data.Mobile.GALDEVAN;

public partial class DataService : IDataService
{
    public partial class VisitorsImpl : IVisitors
    {
        /// <summary>
        /// Forwards to the parent service uncached, with the visitor's cookies, like the other
        /// visitor calls.
        /// </summary>
        public async Task<MethodResult<bool>> IsEmailConfirmed(MailAddress email, bool sendCode)
        {
            // The request type is named as the first type argument, and the reply is read as
            // MethodResult<bool>. ConfigureAwait(false) resumes without the caller's
            // synchronization context.
            return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Visitors.IsEmailConfirmed.ClientRequest,
                    MethodResult<bool>>(new Site.Api.Abstractions.Data.Visitors.IsEmailConfirmed.ClientRequest
                    { Email = email, SendCode = sendCode }, enableCookies: true)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Same as IsEmailConfirmed, with a PhoneNumber instead of a MailAddress. sendCode is
        /// copied into the request unchanged.
        /// </summary>
        public async Task<MethodResult<bool>> IsPhoneConfirmed(PhoneNumber phone, bool sendCode)
        {
            return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Visitors.IsPhoneConfirmed.ClientRequest,
                    MethodResult<bool>>(new Site.Api.Abstractions.Data.Visitors.IsPhoneConfirmed.ClientRequest
                    { Phone = phone, SendCode = sendCode }, enableCookies: true)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Every request here passes enableCookies: true, including those that send codes or update
        /// data.
        /// </summary>
        public async Task<MethodResult<bool>> SendEmailCode(MailAddress email)
        {
            return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Visitors.SendEmailCode.ClientRequest,
                    MethodResult<bool>>(new Site.Api.Abstractions.Data.Visitors.SendEmailCode.ClientRequest
                    { Email = email }, enableCookies: true)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// gateway defaults to null and goes into the request unchanged; nothing here checks it or
        /// swaps in another value.
        /// </summary>
        public async Task<MethodResult<bool>> SendPhoneCode(PhoneNumber phone, string gateway = null)
        {
            return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Visitors.SendPhoneCode.ClientRequest,
                    MethodResult<bool>>(new Site.Api.Abstractions.Data.Visitors.SendPhoneCode.ClientRequest
                    { Phone = phone, Gateway = gateway }, enableCookies: true)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// The whole VisitorFormData object is sent in a single request, and the parent's
        /// MethodResult is returned as is.
        /// </summary>
        public async Task<MethodResult<bool>> UpdateVisitorFormData(VisitorFormData formData)
        {
            return await _dataService
                .GetDataAsync<Site.Api.Abstractions.Data.Visitors.UpdateVisitorFormData.ClientRequest,
                    MethodResult<bool>>(
                    new Site.Api.Abstractions.Data.Visitors.UpdateVisitorFormData.ClientRequest
                        { FormData = formData }, enableCookies: true)
                .ConfigureAwait(false);
        }
    }
}
